/*
 * Models the weather widget. The area, city code, language, data source, temperature unit, display
 * format, text style and one-line switch are saved to JSON, while labels, live values,
 * visibilities and WPF font members are JsonIgnore preview state. initRegularContents builds the
 * default display format for a new widget. SetCodeValue fills CityNewCode from the area's city
 * code for older saved data, and UpdateSign makes bound views re-read the two temperature values.
 * WeatherCityMatchItem is one result of a city search, holding a code and a name.
 */
using Evtavo.Platform.Model.JsonModel.Clock;
using Evtavo.Platform.Source.JsonModel;
using Evtavo.Platform.ViewModel;
using Newtonsoft.Json;
using System.Windows;

namespace Evtavo.Platform.Model.JsonModel.WeatherMedia
{
    /// <summary>
    /// 天气组件的属性（widget metadata）。The live values, labels and WPF-typed members only drive the editor preview and stay out of the JSON.
    /// </summary>
    public class WeatherMediaInfo : ViewModelBase
    {
        /// <summary>
        /// Starts as a new instance, so a saved widget without "areaAttribute" still has one.
        /// SetCodeValue reads it with ?. in case the JSON set it to null.
        /// </summary>
        private AreaAttribute _areaAttribute = new AreaAttribute();
        [JsonProperty("areaAttribute")]
        public AreaAttribute AreaAttribute
        {
            get { return _areaAttribute; }
            set { SetProperty(ref _areaAttribute, value); }
        }

        /// <summary>
        /// A null or empty value here is what makes SetCodeValue copy the code from AreaAttribute.
        /// </summary>
        private string _cityNewCode;
        [JsonProperty("cityNewCode")]
        public string CityNewCode
        {
            get { return _cityNewCode; }
            set { SetProperty(ref _cityNewCode, value); }
        }

        /// <summary>
        /// Defaults to "zh_cn", and any value is stored as given with no check against a list of
        /// languages.
        /// </summary>
        private string _language = "zh_cn";
        [JsonProperty("language")]
        public string Language
        {
            get { return _language; }
            set { SetProperty(ref _language, value); }
        }

        /// <summary>
        /// Stored as a raw int, so no enum or range limits which values are accepted here.
        /// </summary>
        private int _weatherSource;
        /// <summary>
        /// 天气数据来源
        /// </summary>
        [JsonProperty("weatherSource")]
        public int WeatherSource
        {
            get { return _weatherSource; }
            set { SetProperty(ref _weatherSource, value); }
        }

        /// <summary>
        /// Has no initializer, so it starts at TemperatureUnit's zero value, and a saved widget
        /// without "temperatureUnit" keeps that value.
        /// </summary>
        private TemperatureUnit _temperatureUnit;
        [JsonProperty("temperatureUnit")]
        public TemperatureUnit TemperatureUnit
        {
            get { return _temperatureUnit; }
            set { SetProperty(ref _temperatureUnit, value); }
        }

        /// <summary>
        /// Lines are separated by "\n", and each line is a label text followed by a $ token, as
        /// built by initRegularContents.
        /// </summary>
        private string _regular;
        /// <summary>
        /// 显示格式，每行一项，如 "温度$t"
        /// </summary>
        [JsonProperty("regular")]
        public string Regular
        {
            get { return _regular; }
            set { SetProperty(ref _regular, value); }
        }

        /// <summary>
        /// The property name differs from its JSON key "textAttributes", so renaming the property
        /// does not change the saved format.
        /// </summary>
        private TextAttributesContent _textInfo = new TextAttributesContent();
        [JsonProperty("textAttributes")]
        public TextAttributesContent TextInfo
        {
            get { return _textInfo; }
            set { SetProperty(ref _textInfo, value); }
        }

        private bool _isShowInOneLine;
        [JsonProperty("isShowInOneLine")]
        public bool IsShowInOneLine
        {
            get { return _isShowInOneLine; }
            set { SetProperty(ref _isShowInOneLine, value); }
        }

        /// <summary>
        /// From here down to UpdateSign, every member is JsonIgnore, so none is restored from saved
        /// data. Each starts as null, Collapsed, Normal or false.
        /// </summary>
        private string _fixedText;
        [JsonIgnore]
        public string FixedText
        {
            get { return _fixedText; }
            set { SetProperty(ref _fixedText, value); }
        }

        private string _curTempLable;
        [JsonIgnore]
        public string CurTempLable
        {
            get { return _curTempLable; }
            set { SetProperty(ref _curTempLable, value); }
        }

        private string _temperatureLable;
        [JsonIgnore]
        public string TemperatureLable
        {
            get { return _temperatureLable; }
            set { SetProperty(ref _temperatureLable, value); }
        }

        private string _weatherLable;
        [JsonIgnore]
        public string WeatherLable
        {
            get { return _weatherLable; }
            set { SetProperty(ref _weatherLable, value); }
        }

        private string _humidityLable;
        [JsonIgnore]
        public string HumidityLable
        {
            get { return _humidityLable; }
            set { SetProperty(ref _humidityLable, value); }
        }

        private string _windPowerLable;
        [JsonIgnore]
        public string WindPowerLable
        {
            get { return _windPowerLable; }
            set { SetProperty(ref _windPowerLable, value); }
        }

        /// <summary>
        /// Live values are kept as display strings rather than numbers, and nothing in this class
        /// converts them.
        /// </summary>
        private string _curTemperature;
        [JsonIgnore]
        public string CurTemperature
        {
            get { return _curTemperature; }
            set { SetProperty(ref _curTemperature, value); }
        }

        private string _temperature;
        [JsonIgnore]
        public string Temperature
        {
            get { return _temperature; }
            set { SetProperty(ref _temperature, value); }
        }

        private string _weather;
        [JsonIgnore]
        public string Weather
        {
            get { return _weather; }
            set { SetProperty(ref _weather, value); }
        }

        private string _humidity;
        [JsonIgnore]
        public string Humidity
        {
            get { return _humidity; }
            set { SetProperty(ref _humidity, value); }
        }

        private string _windPower;
        [JsonIgnore]
        public string WindPower
        {
            get { return _windPower; }
            set { SetProperty(ref _windPower, value); }
        }

        private string _windType;
        [JsonIgnore]
        public string WindType
        {
            get { return _windType; }
            set { SetProperty(ref _windType, value); }
        }

        /// <summary>
        /// All six visibilities start Collapsed, so no value row and no single-line view shows
        /// until code makes it Visible.
        /// </summary>
        private Visibility _curTempVisibility = Visibility.Collapsed;
        [JsonIgnore]
        public Visibility CurTempVisibility
        {
            get { return _curTempVisibility; }
            set { SetProperty(ref _curTempVisibility, value); }
        }

        private Visibility _tempVisibility = Visibility.Collapsed;
        [JsonIgnore]
        public Visibility TempVisibility
        {
            get { return _tempVisibility; }
            set { SetProperty(ref _tempVisibility, value); }
        }

        private Visibility _weatherVisibility = Visibility.Collapsed;
        [JsonIgnore]
        public Visibility WeatherVisibility
        {
            get { return _weatherVisibility; }
            set { SetProperty(ref _weatherVisibility, value); }
        }

        private Visibility _humidityVisibility = Visibility.Collapsed;
        [JsonIgnore]
        public Visibility HumidityVisibility
        {
            get { return _humidityVisibility; }
            set { SetProperty(ref _humidityVisibility, value); }
        }

        private Visibility _windPowerVisibility = Visibility.Collapsed;
        [JsonIgnore]
        public Visibility WindPowerVisibility
        {
            get { return _windPowerVisibility; }
            set { SetProperty(ref _windPowerVisibility, value); }
        }

        private Visibility _singleLineVisibility = Visibility.Collapsed;
        [JsonIgnore]
        public Visibility SingleLineVisibility
        {
            get { return _singleLineVisibility; }
            set { SetProperty(ref _singleLineVisibility, value); }
        }

        private FontStyle _fontStyle = FontStyles.Normal;
        [JsonIgnore]
        public FontStyle FontStyle
        {
            get { return _fontStyle; }
            set { SetProperty(ref _fontStyle, value); }
        }

        private FontWeight _fontWeight = FontWeights.Normal;
        [JsonIgnore]
        public FontWeight FontWeight
        {
            get { return _fontWeight; }
            set { SetProperty(ref _fontWeight, value); }
        }

        private bool _isTextUnderLine;
        [JsonIgnore]
        public bool IsTextUnderLine
        {
            get { return _isTextUnderLine; }
            set { SetProperty(ref _isTextUnderLine, value); }
        }

        /// <summary>
        /// 温度（带单位符号）换算或取回之后刷新显示
        /// </summary>
        public void UpdateSign()
        {
            // Raises change notifications for Temperature and CurTemperature without altering
            // their values, so bindings re-read the current strings. No other property is
            // refreshed.
            RaisePropertyChanged(nameof(Temperature));
            RaisePropertyChanged(nameof(CurTemperature));
        }

        /// <summary>
        /// False by default and never saved, so a reloaded widget starts out not loading.
        /// </summary>
        private bool _isLoadingInfo;
        [JsonIgnore]
        public bool IsLoadingInfo
        {
            get { return _isLoadingInfo; }
            set { SetProperty(ref _isLoadingInfo, value); }
        }

        /// <summary>
        /// 新组件的显示格式：one line per weather value, its label and token (weather $w, temperature $t, wind $b,
        /// humidity $h, current temperature $c), with the labels the label dialog restores as default.
        /// </summary>
        public void initRegularContents()
        {
            // Overwrites any existing Regular with five lines in a fixed order: weather,
            // temperature, wind, humidity, current temperature. With a resource text of
            // "Temperature: ", the second line becomes "Temperature: $t". If a lookup yields null,
            // string concatenation treats it as empty and the line is just "$t".
            Regular = string.Join("\n", new[]
            {
                Global.ResourceDictionaryManager.GetResource("PLMWeather_Weather") + "$w",
                Global.ResourceDictionaryManager.GetResource("PLMWeather_Temperature") + "$t",
                Global.ResourceDictionaryManager.GetResource("PLMWeather_WindPower") + "$b",
                Global.ResourceDictionaryManager.GetResource("PLMWeather_Humidity") + "$h",
                Global.ResourceDictionaryManager.GetResource("PLMWeather_CurTemperature") + "$c"
            });
        }

        /// <summary>
        /// 旧协议只存了 areaAttribute.cityCode：没有 cityNewCode 时取它
        /// </summary>
        public void SetCodeValue()
        {
            // Copies only when CityNewCode is null or empty. For example, CityNewCode "" and
            // AreaAttribute.CityCode "A1" give "A1", while an existing non-empty CityNewCode is
            // kept. A null AreaAttribute makes the ?. yield null, which sets CityNewCode to null.
            if (string.IsNullOrEmpty(CityNewCode))
                CityNewCode = AreaAttribute?.CityCode;
        }
    }

    /// <summary>
    /// 城市搜索的一个匹配项
    /// </summary>
    public class WeatherCityMatchItem : ViewModelBase
    {
        /// <summary>
        /// Saved under "cityCode" and "cityName"; both are plain strings with no validation.
        /// </summary>
        private string _cityCode;
        [JsonProperty("cityCode")]
        public string CityCode
        {
            get { return _cityCode; }
            set { SetProperty(ref _cityCode, value); }
        }

        private string _cityName;
        [JsonProperty("cityName")]
        public string CityName
        {
            get { return _cityName; }
            set { SetProperty(ref _cityName, value); }
        }
    }
}
