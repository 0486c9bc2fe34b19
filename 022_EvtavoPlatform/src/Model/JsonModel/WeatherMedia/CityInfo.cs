/*
 * Defines bindable models for the weather locations a user has chosen. CityInfo wraps a list of
 * CityItemInfo entries stored under the JSON key "weatherList". Each entry keeps language,
 * country, province, city, town, code and type strings, and setting Town rebuilds a display string
 * from the four place names. CityItemInfo also has a static helper that turns a run of
 * six-character escape groups into text, and SelectedCityItem is a smaller model with no JSON
 * attributes and an int TypeSource.
 */
using System.Text;
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using System.Windows.Forms;
using WinInterop = System.Windows.Interop;
using Evtavo.Platform.ViewModel;
using Evtavo.Platform.Model.JsonModel.WeatherMedia;
using Newtonsoft.Json;

namespace Evtavo.Platform.Model.JsonModel.WeatherMedia
{
    /// <summary>
    /// 城市信息
    /// </summary>
    public class CityInfo : ViewModelBase
    {
        private ObservableCollection<CityItemInfo> _cityListInfo;

        /// <summary>
        /// 显示区域列表
        /// </summary>
        [JsonProperty("weatherList")]
        public ObservableCollection<CityItemInfo> CityListInfo
        {
            set { SetProperty(ref _cityListInfo, value); }
            get
            {
                return _cityListInfo;
            }
        }
        public CityInfo()
        {
            CityListInfo = new ObservableCollection<CityItemInfo>();
        }
    }


    /// <summary>
    /// 区域项信息
    /// </summary>
    public class CityItemInfo : ViewModelBase
    {
        /// <summary>
        /// HasUpload and CityString have no JsonProperty attribute, so Newtonsoft.Json writes them
        /// under their C# names.
        /// </summary>
        private bool _hasUpload;
        public bool HasUpload
        {
            get { return _hasUpload; }
            set { SetProperty(ref _hasUpload, value); }
        }

        private string _cityString;
        /// <summary>
        /// 显示的城市字符串
        /// </summary>
        public string CityString
        {
            set { SetProperty(ref _cityString, value); }
            get { return _cityString; }
        }

        private string _lang;
        /// <summary>
        /// 语言类型
        /// </summary>
        [JsonProperty("lang")]
        public string Lang
        {
            set { SetProperty(ref _lang, value); }
            get { return _lang; }
        }


        private string _country;
        /// <summary>
        /// 国家
        /// </summary>
        [JsonProperty("country")]
        public string Country
        {
            set { SetProperty(ref _country, value); }
            get { return _country; }
        }

        private string _province;
        /// <summary>
        /// 省份
        /// </summary>
        [JsonProperty("province")]
        public string Province
        {
            set { SetProperty(ref _province, value); }
            get { return _province; }
        }

        private string _city;

        /// <summary>
        /// 城市
        /// </summary>
        [JsonProperty("city")]
        public string City
        {
            set { SetProperty(ref _city, value); }
            get { return _city; }
        }

        private string _town;

        /// <summary>
        /// 城镇
        /// </summary>
        [JsonProperty("town")]
        public string Town
        {
            set
            {
                SetProperty(ref _town, value);
                // CityString is rebuilt only here, from the values present when Town is set, so
                // setting Country, Province or City afterwards leaves it stale. Null parts become
                // empty: Country "A", Province null, City "C" and Town "D" give "A  C D".
                CityString = this.Country + " " + this.Province + " " + this.City + " " + this.Town;
            }
            get { return _town; }
        }

        private string _cityCode;

        /// <summary>
        /// 地区的编号
        /// </summary>
        [JsonProperty("code")]
        public string CityCode
        {
            set { SetProperty(ref _cityCode, value); }
            get { return _cityCode; }
        }

        /// <summary>
        /// Stored as a string under "type", while SelectedCityItem.TypeSource is an int.
        /// </summary>
        private string _typeSource;
        /// <summary>
        /// 编码
        /// </summary>
        [JsonProperty("type")]
        public string TypeSource
        {
            set { SetProperty(ref _typeSource, value); }
            get { return _typeSource; }
        }
        #region Unicode转换中文
        /// <summary>
        /// Unicode转换中文
        /// </summary>
        /// <param name="srcText"></param>
        /// <returns></returns>
        public static string UnicodeToString(string srcText)
        {
            // A null input returns the empty string.
            string returnStr = "";
            if (srcText != null)
            {
                string tempstr = srcText;
                // Only whole six-character groups are read; for a 13-character input count is 2
                // and the last character is ignored.
                int count = srcText.Length / 6;
                for (int i = 0; i <= count - 1; i++)
                {
                    string strTemp = "";
                    strTemp = tempstr.Substring(0, 6).Substring(2);
                    tempstr = tempstr.Substring(6);
                    byte[] bytes = new byte[2];
                    // The first two hex digits form the high byte and go into bytes[1], the last
                    // two into bytes[0], because Encoding.Unicode is little-endian UTF-16. So
                    // "0041" gives bytes 0x41, 0x00 and the character "A", and a non-hex digit
                    // makes int.Parse throw.
                    bytes[1] = byte.Parse(int.Parse(strTemp.Substring(0, 2),
                        System.Globalization.NumberStyles.HexNumber).ToString());
                    bytes[0] = byte.Parse(int.Parse(strTemp.Substring(2, 2),
                        System.Globalization.NumberStyles.HexNumber).ToString());
                    // Each group decodes to one UTF-16 code unit, appended by string
                    // concatenation.
                    returnStr += Encoding.Unicode.GetString(bytes);
                }
            }
            return returnStr;
        }
        #endregion
    }


    /// <summary>
    /// 选择的城市项信息
    /// </summary>
    public class SelectedCityItem : ViewModelBase
    {
        private string _cityString;
        /// <summary>
        /// 显示的城市字符串
        /// </summary>
        public string CityString
        {
            set { SetProperty(ref _cityString, value); }
            get { return _cityString; }
        }

        private string _city;

        /// <summary>
        /// 城市
        /// </summary>
        public string City
        {
            set { SetProperty(ref _city, value); }
            get { return _city; }
        }


        private string _cityCode;

        /// <summary>
        /// 地区的编号
        /// </summary>
        public string CityCode
        {
            set { SetProperty(ref _cityCode, value); }
            get { return _cityCode; }
        }


        /// <summary>
        /// An int here, unlike the string TypeSource in CityItemInfo; no SelectedCityItem property
        /// declares a JSON key.
        /// </summary>
        private int _typeSource;

        public int TypeSource
        {
            set { SetProperty(ref _typeSource, value); }
            get { return _typeSource; }
        }
    }
}
