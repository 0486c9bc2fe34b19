/*
 * Models the digital clock widget. The JSON carries the zone, the GMT label, a format string in
 * Regular, text attributes, date and text sub-objects, week and suffix template lists, and two
 * style indexes. The remaining members are JsonIgnore'd preview state that the editor binds to,
 * alongside the texts inherited from ClockPreview: the check boxes, the view-side style indexes
 * and the WPF font values. The class holds no conversion between the check boxes and Regular.
 */
using Evtavo.Platform.Source.JsonModel.RichText;
using Newtonsoft.Json;
using System.Collections.ObjectModel;
using System.Windows;

namespace Evtavo.Platform.Model.JsonModel.Clock
{
    /// <summary>
    /// 数字时钟组件的属性（widget metadata）。The check boxes, display texts and WPF-typed members only drive the editor preview and stay out of the JSON.
    /// </summary>
    public class DigitalClockContent : ClockPreview
    {
        /// <summary>
        /// Unlike AnalogClock, which writes its time zone ID under "timeZone", this model uses the
        /// key "zone", so code handling both clocks must read each model's own property.
        /// </summary>
        private string _zone;
        /// <summary>
        /// 时区 ID
        /// </summary>
        [JsonProperty("zone")]
        public string Zone
        {
            get { return _zone; }
            set { SetProperty(ref _zone, value); }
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

        /// <summary>
        /// The default splits at the newline into two lines, "$yyyy-$MM-$dd" and "$HH:$mm:$ss",
        /// each token starting with $ and the literal "-" and ":" kept between them.
        /// </summary>
        private string _regular = "$yyyy-$MM-$dd\n$HH:$mm:$ss";
        /// <summary>
        /// 显示格式，$ 开头为时间单位，换行表示多行
        /// </summary>
        [JsonProperty("regular")]
        public string Regular
        {
            get { return _regular; }
            set { SetProperty(ref _regular, value); }
        }

        private TextAttributesContent _textAttributes = new TextAttributesContent();
        [JsonProperty("textAttributes")]
        public TextAttributesContent TextAttributes
        {
            get { return _textAttributes; }
            set { SetProperty(ref _textAttributes, value); }
        }

        /// <summary>
        /// Reuses the analog clock's date and text types; each instance gets its own new objects at
        /// construction.
        /// </summary>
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

        /// <summary>
        /// Unlike the sub-objects, both template lists start null, so callers must assign a
        /// collection before adding items.
        /// </summary>
        private ObservableCollection<string> _weekTemplates;
        [JsonProperty("weekTemplates")]
        public ObservableCollection<string> WeekTemplates
        {
            get { return _weekTemplates; }
            set { SetProperty(ref _weekTemplates, value); }
        }

        private ObservableCollection<string> _suffixTemplates;
        [JsonProperty("suffixTemplates")]
        public ObservableCollection<string> SuffixTemplates
        {
            get { return _suffixTemplates; }
            set { SetProperty(ref _suffixTemplates, value); }
        }

        /// <summary>
        /// dateStyleIndex and timeStyleIndex are the serialized pair. DateStyleIndex and
        /// TimeStyleIndex, further down, differ only in case, are JsonIgnore'd and use their own
        /// backing fields, and nothing in this class copies values between the two pairs.
        /// </summary>
        private int _dateStyleIndex;
        /// <summary>
        /// 日期格式序号
        /// </summary>
        [JsonProperty("dateStyleIndex")]
        public int dateStyleIndex
        {
            get { return _dateStyleIndex; }
            set { SetProperty(ref _dateStyleIndex, value); }
        }

        private int _timeStyleIndex;
        /// <summary>
        /// 时间格式序号
        /// </summary>
        [JsonProperty("timeStyleIndex")]
        public int timeStyleIndex
        {
            get { return _timeStyleIndex; }
            set { SetProperty(ref _timeStyleIndex, value); }
        }

        /// <summary>
        /// This view-side index starts at 0 like the serialized one but changes independently of
        /// it.
        /// </summary>
        private int _dateStyleIndexView;

        [JsonIgnore]

        public int DateStyleIndex

        {

            get { return _dateStyleIndexView; }

            set { SetProperty(ref _dateStyleIndexView, value); }

        }

        private int _timeStyleIndexView;

        [JsonIgnore]

        public int TimeStyleIndex

        {

            get { return _timeStyleIndexView; }

            set { SetProperty(ref _timeStyleIndexView, value); }

        }

        /// <summary>
        /// Several flags differ only in letter case (IsCheckedH and IsCheckedh, IsCheckedM and
        /// IsCheckedm), so they are distinct bindings and a rename must keep the exact case.
        /// </summary>
        private bool _isCheckedY;
        [JsonIgnore]
        public bool IsCheckedY
        {
            get { return _isCheckedY; }
            set { SetProperty(ref _isCheckedY, value); }
        }

        private bool _isCheckedFY;
        [JsonIgnore]
        public bool IsCheckedFY
        {
            get { return _isCheckedFY; }
            set { SetProperty(ref _isCheckedFY, value); }
        }

        private bool _isCheckedM;
        [JsonIgnore]
        public bool IsCheckedM
        {
            get { return _isCheckedM; }
            set { SetProperty(ref _isCheckedM, value); }
        }

        private bool _isCheckedD;
        [JsonIgnore]
        public bool IsCheckedD
        {
            get { return _isCheckedD; }
            set { SetProperty(ref _isCheckedD, value); }
        }

        private bool _isCheckedH;
        [JsonIgnore]
        public bool IsCheckedH
        {
            get { return _isCheckedH; }
            set { SetProperty(ref _isCheckedH, value); }
        }

        private bool _isCheckedh;
        [JsonIgnore]
        public bool IsCheckedh
        {
            get { return _isCheckedh; }
            set { SetProperty(ref _isCheckedh, value); }
        }

        private bool _isCheckedm;
        [JsonIgnore]
        public bool IsCheckedm
        {
            get { return _isCheckedm; }
            set { SetProperty(ref _isCheckedm, value); }
        }

        private bool _isCheckedS;
        [JsonIgnore]
        public bool IsCheckedS
        {
            get { return _isCheckedS; }
            set { SetProperty(ref _isCheckedS, value); }
        }

        private bool _isCheckedAMPM;
        [JsonIgnore]
        public bool IsCheckedAMPM
        {
            get { return _isCheckedAMPM; }
            set { SetProperty(ref _isCheckedAMPM, value); }
        }

        private bool _isCheckedWk;
        [JsonIgnore]
        public bool IsCheckedWk
        {
            get { return _isCheckedWk; }
            set { SetProperty(ref _isCheckedWk, value); }
        }

        private bool _isMultiLine;
        [JsonIgnore]
        public bool IsMultiLine
        {
            get { return _isMultiLine; }
            set { SetProperty(ref _isMultiLine, value); }
        }

        private bool _isTextUnderLine;
        [JsonIgnore]
        public bool IsTextUnderLine
        {
            get { return _isTextUnderLine; }
            set { SetProperty(ref _isTextUnderLine, value); }
        }

        /// <summary>
        /// These are WPF FontStyle and FontWeight values starting at Normal, unlike the string font
        /// settings inherited from ClockPreview; they never reach the JSON.
        /// </summary>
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

        /// <summary>
        /// 勾选项从 Regular 读回之后刷新预览（Regular 本身不改）
        /// </summary>
        public void GetRegular()
        {
            // Raising the notification directly lets bound views re-read Regular without assigning
            // it; the method returns nothing despite its name.
            RaisePropertyChanged(nameof(Regular));
        }
}
}
