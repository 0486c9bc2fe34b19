/*
 * Models the countdown widget: the JSON holds the countdown type, the Regular format string,
 * per-unit display words, text attributes and a fixed-text block. The preview-only members are
 * JsonIgnore'd: a separate FixedText string, WPF font values, and the unit and multi-line check
 * boxes. Nothing in the class converts between the check boxes and Regular; ChangeCountdownDisplay
 * only signals bound views.
 */
using Evtavo.Platform.Model.JsonModel.Clock;
using Evtavo.Platform.Source.JsonModel;
using Evtavo.Platform.ViewModel;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace Evtavo.Platform.Model.JsonModel.CountDown
{
    /// <summary>
    /// 倒计时组件的属性（widget metadata）。The WPF-typed members only drive the editor preview and stay out of the JSON.
    /// </summary>
    public class CountdownMediaInfo : ViewModelBase
    {
        private CountdownType _countdownType;
        [JsonProperty("countdownType")]
        public CountdownType CountdownType
        {
            get { return _countdownType; }
            set { SetProperty(ref _countdownType, value); }
        }

        /// <summary>
        /// The default is one line of four tokens, $d, $H, $m and $s, with nothing between them.
        /// </summary>
        private string _regular = "$d$H$m$s";
        /// <summary>
        /// 显示格式，如 "$d$H$m$s"，换行表示多行
        /// </summary>
        [JsonProperty("regular")]
        public string Regular
        {
            get { return _regular; }
            set { SetProperty(ref _regular, value); }
        }

        /// <summary>
        /// Starts null, unlike the other sub-objects, so a new instance has no unit words until a
        /// list is assigned; each CDUnit carries name, plural, singular and zero texts.
        /// </summary>
        private List<CDUnit> _units;
        /// <summary>
        /// 天、时、分、秒的单位文字
        /// </summary>
        [JsonProperty("units")]
        public List<CDUnit> Units
        {
            get { return _units; }
            set { SetProperty(ref _units, value); }
        }

        /// <summary>
        /// The C# name TextInfo differs from the JSON key "textAttributes": renaming the property
        /// leaves the JSON unchanged, but changing the attribute does not.
        /// </summary>
        private TextAttributesContent _textInfo = new TextAttributesContent();
        [JsonProperty("textAttributes")]
        public TextAttributesContent TextInfo
        {
            get { return _textInfo; }
            set { SetProperty(ref _textInfo, value); }
        }

        private FixedTextInfo _fixedTextInfo = new FixedTextInfo();
        [JsonProperty("fixedTextInfo")]
        public FixedTextInfo FixedTextInfo
        {
            get { return _fixedTextInfo; }
            set { SetProperty(ref _fixedTextInfo, value); }
        }

        /// <summary>
        /// A second fixed-text string beside FixedTextInfo.FixedText; only the latter is
        /// serialized, and nothing here copies between them.
        /// </summary>
        private string _fixedText;
        [JsonIgnore]
        public string FixedText
        {
            get { return _fixedText; }
            set { SetProperty(ref _fixedText, value); }
        }

        private FontFamily _fontFamily = new FontFamily("Arial");
        [JsonIgnore]
        public FontFamily FontFamily
        {
            get { return _fontFamily; }
            set { SetProperty(ref _fontFamily, value); }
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

        private bool _isCheckedm;
        [JsonIgnore]
        public bool IsCheckedm
        {
            get { return _isCheckedm; }
            set { SetProperty(ref _isCheckedm, value); }
        }

        /// <summary>
        /// IsCheckeds ends in a lowercase s, unlike the digital clock's IsCheckedS, so bindings
        /// must use this exact name.
        /// </summary>
        private bool _isCheckeds;
        [JsonIgnore]
        public bool IsCheckeds
        {
            get { return _isCheckeds; }
            set { SetProperty(ref _isCheckeds, value); }
        }

        private bool _isMultiLine;
        [JsonIgnore]
        public bool IsMultiLine
        {
            get { return _isMultiLine; }
            set { SetProperty(ref _isMultiLine, value); }
        }

        private bool _isLoadingInfo;
        [JsonIgnore]
        public bool IsLoadingInfo
        {
            get { return _isLoadingInfo; }
            set { SetProperty(ref _isLoadingInfo, value); }
        }

        /// <summary>
        /// 勾选项（天、时、分、秒、多行）读回之后刷新预览
        /// </summary>
        public void ChangeCountdownDisplay()
        {
            // Raises the change notification for Regular without assigning it, so bound views
            // re-read the current format.
            RaisePropertyChanged(nameof(Regular));
        }
    }
}
