/*
 * Bindable settings model for the public-network relay: target terminal SN, port, request timeout,
 * encryption and two display toggles. Port and timeout are held as text for binding. Every
 * property except Version writes through the base class's SetProperty; Version assigns its field
 * directly.
 */
using Evtavo.Platform.ViewModel;

using System;

namespace Evtavo.Platform.BLL.Screen.ScreenCtrl.PublicnetConfig.Model
{
    /// <summary>
    /// 公网中转配置层的参数模型，将该模型和Player.Access中Model作绑定
    /// </summary>
    public class PublicnetConfigBLLInfo:ViewModelBase
    {
        /// <summary>
        /// 公网中转修改说明
        /// </summary>
        public string Version 
        {
            get { return _version; }
            set { _version = value; }
        }
        private string _version;
        /// <summary>
        /// 目标终端上报启用状态,通过表情提示
        /// </summary>
        public bool IsShowWarn
        {
            get { return _isShowWarn; }
            set { SetProperty(ref _isShowWarn,value); }
        }
        private bool _isShowWarn;

        /// <summary>
        /// 目标终端信息窗显示
        /// </summary>
        public bool IsShowInfo
        {
            get { return _isShowInfo; }
            set { SetProperty(ref _isShowInfo,value); }
        }
        private bool _isShowInfo;
        /// <summary>
        /// 数据包加密启用
        /// </summary>
        public bool IsEncrypt
        {
            get { return _isEncrypt; }
            set { SetProperty(ref _isEncrypt,value); }
        }
        private bool _isEncrypt;
        /// <summary>
        /// 目标终端sn编号
        /// </summary>
        public string Sn
        {
            get { return _sn; }
            set { SetProperty(ref _sn,value); }
        }
        private string _sn;
        /// <summary>
        /// 目标终端ip地址
        /// </summary>
        private string _ip;
        /// <summary>
        /// 目标终端port端口
        /// </summary>
        public string Port
        {
            get { return _port; }
            set { SetProperty(ref _port,value); }
        }
        /// <summary>
        /// Port is stored as a string here, while PublicnetConfigParam.Port is an int.
        /// </summary>
        private string _port;
        /// <summary>
        /// 请求超时单位ms
        /// </summary>
        public string Timeout
        {
            get { return _timeout; }
            set { SetProperty(ref _timeout,value); }
        }
        /// <summary>
        /// A new model starts with a timeout of "15000", meaning 15000 ms. Because it is text, it
        /// is not the same type as the int Timeout of PublicnetConfigParam.
        /// </summary>
        private string _timeout ="15000";
    }
}
