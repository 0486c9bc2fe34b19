/*
 * Base class for AnalogClock and DigitalClockContent that carries the bindable preview state: date
 * and week texts, two separate sets of font settings, and a loading flag. Because every member is
 * marked JsonIgnore, Newtonsoft neither writes these values nor fills them when reading a clock
 * back, so after deserialization they keep whatever the instance already held. All fonts here are
 * kept as strings, not WPF font types.
 */
using Evtavo.Platform.ViewModel;
using Newtonsoft.Json;

namespace Evtavo.Platform.Model.JsonModel.Clock
{
    /// <summary>
    /// What the analog and the digital clock show in the editor's preview: the date and week texts and their fonts.
    /// None of it goes into the JSON.
    /// </summary>
    public class ClockPreview : ViewModelBase
    {
        /// <summary>
        /// Both texts start null; nothing in this class computes them from a time or a format.
        /// </summary>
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

        /// <summary>
        /// The TextInfo* and TextFontWeight members form a second font set, independent of the
        /// DateText* ones; setting one set never touches the other.
        /// </summary>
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
