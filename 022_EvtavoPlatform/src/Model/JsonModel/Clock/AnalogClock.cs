using Evtavo.Platform.ViewModel;
using Newtonsoft.Json;

namespace Evtavo.Platform.Model.JsonModel.Clock
{
    /// <summary>
    /// 模拟时钟组件的属性（widget metadata）。The display texts only drive the editor preview and stay out of the JSON.
    /// </summary>
    public class AnalogClock : ViewModelBase
    {
        private string _timeZone;
        /// <summary>
        /// 时区 ID
        /// </summary>
        [JsonProperty("timeZone")]
        public string TimeZone
        {
            get { return _timeZone; }
            set { SetProperty(ref _timeZone, value); }
        }

        private string _gmt;
        /// <summary>
        /// 如 "GMT+08:00"
        /// </summary>
        [JsonProperty("gmt")]
        public string Gmt
        {
            get { return _gmt; }
            set { SetProperty(ref _gmt, value); }
        }

        private AnalogClockScale _hourScale = new AnalogClockScale();
        [JsonProperty("hourScale")]
        public AnalogClockScale HourScale
        {
            get { return _hourScale; }
            set { SetProperty(ref _hourScale, value); }
        }

        private AnalogClockDate _date = new AnalogClockDate();
        [JsonProperty("date")]
        public AnalogClockDate Date
        {
            get { return _date; }
            set { SetProperty(ref _date, value); }
        }

        private AnalogClockText _text = new AnalogClockText();
        [JsonProperty("text")]
        public AnalogClockText Text
        {
            get { return _text; }
            set { SetProperty(ref _text, value); }
        }

        private string _dateText;
        [JsonIgnore]
        public string DateText
        {
            get { return _dateText; }
            set { SetProperty(ref _dateText, value); }
        }

        private string _weekText;
        [JsonIgnore]
        public string WeekText
        {
            get { return _weekText; }
            set { SetProperty(ref _weekText, value); }
        }

        private string _dateTextFontFamily;
        [JsonIgnore]
        public string DateTextFontFamily
        {
            get { return _dateTextFontFamily; }
            set { SetProperty(ref _dateTextFontFamily, value); }
        }

        private string _dateTextFontStyle;
        [JsonIgnore]
        public string DateTextFontStyle
        {
            get { return _dateTextFontStyle; }
            set { SetProperty(ref _dateTextFontStyle, value); }
        }

        private string _dateTextFontWeight;
        [JsonIgnore]
        public string DateTextFontWeight
        {
            get { return _dateTextFontWeight; }
            set { SetProperty(ref _dateTextFontWeight, value); }
        }

        private string _textInfoFontFamily;
        [JsonIgnore]
        public string TextInfoFontFamily
        {
            get { return _textInfoFontFamily; }
            set { SetProperty(ref _textInfoFontFamily, value); }
        }

        private string _textInfoFontStyle;
        [JsonIgnore]
        public string TextInfoFontStyle
        {
            get { return _textInfoFontStyle; }
            set { SetProperty(ref _textInfoFontStyle, value); }
        }

        private string _textFontWeight;
        [JsonIgnore]
        public string TextFontWeight
        {
            get { return _textFontWeight; }
            set { SetProperty(ref _textFontWeight, value); }
        }

        private bool _isLoadingInfo;
        [JsonIgnore]
        public bool IsLoadingInfo
        {
            get { return _isLoadingInfo; }
            set { SetProperty(ref _isLoadingInfo, value); }
        }
    }
}
