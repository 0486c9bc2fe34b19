/*
 * Maps server JSON about weather city files onto plain classes. WeatherCityFileInfo holds a list
 * of files under "data", and each WeatherCityFileItem gives a language, a version and a URL.
 * UploadWeatherCityResult carries only the status code returned after an upload, and
 * WeatherCityMatchListInfo pairs a status code with a list under "list". Both list holders create
 * an empty collection in their constructor, and none of these classes raise change notifications.
 */
using System;
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using System.Windows.Forms;
using WinInterop = System.Windows.Interop;
using Evtavo.Platform.ViewModel;
using Newtonsoft.Json;
using System.Runtime.Serialization.Json;

namespace Evtavo.Platform.Model.JsonModel.WeatherMedia
{
    /// <summary>
    /// 城市信息
    /// </summary>
    public class WeatherCityFileInfo
    {
        private ObservableCollection<WeatherCityFileItem> _weatherCityFileList;

        /// <summary>
        /// 天气区域文件列表
        /// </summary>
        [JsonProperty("data")]
        public ObservableCollection<WeatherCityFileItem> WeatherCityFileList
        {
            set { _weatherCityFileList = value; }
            get
            {
                return _weatherCityFileList;
            }
        }
        public WeatherCityFileInfo()
        {
            // Starts empty, so a response without "data" yields an empty collection instead of
            // null.
            WeatherCityFileList = new ObservableCollection<WeatherCityFileItem>();
        }
    }

    /// <summary>
    /// 天气城市文件项
    /// </summary>
    public class WeatherCityFileItem
    {
        private string _language;
        /// <summary>
        /// 语言类型
        /// </summary>
        [JsonProperty("lang")]
        public string Language
        {
            set { _language = value; }
            get { return _language; }
        }

        /// <summary>
        /// Kept as a string, so no numeric version format is checked here.
        /// </summary>
        private string _version;
        /// <summary>
        /// 文件版本号
        /// </summary>
        [JsonProperty("version")]
        public string Version
        {
            set { _version = value; }
            get { return _version; }
        }

        private string _url;
        /// <summary>
        /// 上传地址
        /// </summary>
        [JsonProperty("url")]
        public string URL
        {
            set { _url = value; }
            get { return _url; }
        }
    }


    /// <summary>
    /// 上传文件后服务器的返回结果
    /// </summary>
    public class UploadWeatherCityResult
    {

        /// <summary>
        /// Read from "status_code"; an absent key leaves 0.
        /// </summary>
        private int _statusCode;
        /// <summary>
        /// 返回的状态
        /// </summary>
        [JsonProperty("status_code")]
        public int StatusCode
        {
            set { _statusCode = value; }
            get { return _statusCode; }
        }
    }


    public class WeatherCityMatchListInfo
    {
        public WeatherCityMatchListInfo()
        {
            // Starts empty, so a response without "list" yields an empty collection instead of
            // null.
            WeatherCityMatchList = new ObservableCollection<WeatherCityMatchItem>();
        }

        private int _statusCode;
        /// <summary>
        /// 返回的状态
        /// </summary>
        [JsonProperty("status_code")]
        public int StatusCode
        {
            set { _statusCode = value; }
            get { return _statusCode; }
        }

        private ObservableCollection<WeatherCityMatchItem> _weatherCityMatchList;
        /// <summary>
        /// 匹配的列表
        /// </summary>
        [JsonProperty("list")]
        public ObservableCollection<WeatherCityMatchItem> WeatherCityMatchList
        {
            set { _weatherCityMatchList = value; }
            get { return _weatherCityMatchList; }
        }
    }
}
