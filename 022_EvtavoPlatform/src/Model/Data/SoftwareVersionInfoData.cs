/*
 * Describes one software package exchanged as JSON. Newtonsoft maps each tagged property to the
 * key named in its attribute, and the setters go through SetProperty.
 */
using Newtonsoft.Json;
using Evtavo.Platform.Enums;
using Evtavo.Platform.ViewModel;
using System;

namespace Evtavo.Platform.Model.Data
{
    /// <summary>
    /// 软件版本信息数据
    /// </summary>
    public class SoftwareVersionInfoData : ViewModelBase
    {
        private string _packageName;
        /// <summary>
        /// 软件的包名
        /// </summary>
        [JsonPropertyAttribute("packageName")]
        public string PackageName
        {
            get { return _packageName; }
            set { SetProperty(ref _packageName, value); }
        }

        private string _version;
        /// <summary>
        /// 软件的版本号(手机端传过来是versionName)
        /// </summary>
        [JsonPropertyAttribute("versionName")]
        public string Version
        {
            get { return _version; }
            set { SetProperty(ref _version, value); }
        }

        /// <summary>
        /// If the key is absent, deserialization leaves this at 0, which compares lower than any
        /// positive code.
        /// </summary>
        private int _versionCode;
        /// <summary>
        /// 软件的版本号，用于比较软件是否有更新(手机端传过来是versionCode)
        /// </summary>
        [JsonPropertyAttribute("versionCode")]
        public int VersionCode
        {
            get { return _versionCode; }
            set { SetProperty(ref _versionCode, value); }
        }

        private bool _isNetWorkPermission;
        /// <summary>
        /// 软件是否有网络权限
        /// </summary>
        [JsonPropertyAttribute("isNetWorkPermission")]
        public bool IsNetWorkPermission
        {
            get { return _isNetWorkPermission; }
            set { SetProperty(ref _isNetWorkPermission, value); }
        }

        /// <summary>
        /// 操作软件的返回值
        /// </summary>
        public SoftwareStatus Status { get; set; }

        private string _label;

        [JsonPropertyAttribute("label")]
        public string Label
        {
            get { return _label; }
            set { SetProperty(ref _label, value); }
        }
    }
}
