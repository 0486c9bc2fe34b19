/*
 * Models the environmental-data widget. The JSON holds the Regular format, text attributes and a
 * fixed-text block, while ten visibility flags, WPF font values and an underline flag drive only
 * the editor preview. initRegularContents fills Regular with a five-line default format.
 * CalcRTVisible collapses visible rows that no longer fit the control height at the current font
 * size. StyleConvertBack is the only place where the preview FontWeight and FontStyle reach
 * TextInfo.Font.Style. The flags all start Collapsed and CalcRTVisible only ever collapses, so
 * rows show only after being set Visible.
 */
using Evtavo.Platform.Model.JsonModel.Clock;
using Evtavo.Platform.Source.JsonModel;
using Evtavo.Platform.ViewModel;
using Newtonsoft.Json;
using System.Windows;

namespace Evtavo.Platform.Model.JsonModel.RealTimeMedia
{
    /// <summary>
    /// 实时数据（环境监测）组件的属性（widget metadata）。The WPF-typed members only drive the editor preview and stay out of the JSON.
    /// </summary>
    public class RealTimeMediaInfo : ViewModelBase
    {
        /// <summary>
        /// Starts null, unlike the other widgets' defaults, until initRegularContents or a caller
        /// assigns it.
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

        private string _fixedText;
        [JsonIgnore]
        public string FixedText
        {
            get { return _fixedText; }
            set { SetProperty(ref _fixedText, value); }
        }

        /// <summary>
        /// Each sensor row has its own flag. The order of the checks in CalcRTVisible, temperature
        /// first and air pressure last, decides which rows keep their lines.
        /// </summary>
        private Visibility _tempVisibility = Visibility.Collapsed;
        [JsonIgnore]
        public Visibility TempVisibility
        {
            get { return _tempVisibility; }
            set { SetProperty(ref _tempVisibility, value); }
        }

        private Visibility _humidityVisibility = Visibility.Collapsed;
        [JsonIgnore]
        public Visibility HumidityVisibility
        {
            get { return _humidityVisibility; }
            set { SetProperty(ref _humidityVisibility, value); }
        }

        private Visibility _noiseVisibility = Visibility.Collapsed;
        [JsonIgnore]
        public Visibility NoiseVisibility
        {
            get { return _noiseVisibility; }
            set { SetProperty(ref _noiseVisibility, value); }
        }

        private Visibility _pM25Visibility = Visibility.Collapsed;
        [JsonIgnore]
        public Visibility PM25Visibility
        {
            get { return _pM25Visibility; }
            set { SetProperty(ref _pM25Visibility, value); }
        }

        private Visibility _pM10Visibility = Visibility.Collapsed;
        [JsonIgnore]
        public Visibility PM10Visibility
        {
            get { return _pM10Visibility; }
            set { SetProperty(ref _pM10Visibility, value); }
        }

        private Visibility _cO2Visibility = Visibility.Collapsed;
        [JsonIgnore]
        public Visibility CO2Visibility
        {
            get { return _cO2Visibility; }
            set { SetProperty(ref _cO2Visibility, value); }
        }

        private Visibility _wSVisibility = Visibility.Collapsed;
        [JsonIgnore]
        public Visibility WSVisibility
        {
            get { return _wSVisibility; }
            set { SetProperty(ref _wSVisibility, value); }
        }

        private Visibility _wDVisibility = Visibility.Collapsed;
        [JsonIgnore]
        public Visibility WDVisibility
        {
            get { return _wDVisibility; }
            set { SetProperty(ref _wDVisibility, value); }
        }

        private Visibility _airTempVisibility = Visibility.Collapsed;
        [JsonIgnore]
        public Visibility AirTempVisibility
        {
            get { return _airTempVisibility; }
            set { SetProperty(ref _airTempVisibility, value); }
        }

        private Visibility _airPressureVisibility = Visibility.Collapsed;
        [JsonIgnore]
        public Visibility AirPressureVisibility
        {
            get { return _airPressureVisibility; }
            set { SetProperty(ref _airPressureVisibility, value); }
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

        private bool _isLoadingInfo;
        [JsonIgnore]
        public bool IsLoadingInfo
        {
            get { return _isLoadingInfo; }
            set { SetProperty(ref _isLoadingInfo, value); }
        }

        /// <summary>
        /// 控件高度（像素），CalcRTVisible 按它算能放下几行
        /// </summary>
        [JsonIgnore]
        public int _height;

        /// <summary>
        /// 每项数据占一行（行高取字号）；按显示顺序数，放不下的行收起
        /// </summary>
        public void CalcRTVisible()
        {
            // The lifted comparison is false when TextInfo or Font is null or the size is 0 or
            // negative, so the line height falls back to 1 and the division below never divides by
            // zero.
            int lineHeight = TextInfo?.Font?.Size > 0 ? TextInfo.Font.Size : 1;
            // Integer division drops the remainder: a height of 100 with size 40 gives 2 lines.
            int lines = _height / lineHeight;
            // The post-decrement compares before subtracting, and && skips collapsed rows so they
            // use no line. With 2 lines, the first two visible rows see 2 and 1 and stay; the
            // third sees 0 and is collapsed, and every later visible row sees a negative count. A
            // zero or negative height collapses them all.
            if (TempVisibility == Visibility.Visible && lines-- <= 0) TempVisibility = Visibility.Collapsed;
            if (HumidityVisibility == Visibility.Visible && lines-- <= 0) HumidityVisibility = Visibility.Collapsed;
            if (NoiseVisibility == Visibility.Visible && lines-- <= 0) NoiseVisibility = Visibility.Collapsed;
            if (PM25Visibility == Visibility.Visible && lines-- <= 0) PM25Visibility = Visibility.Collapsed;
            if (PM10Visibility == Visibility.Visible && lines-- <= 0) PM10Visibility = Visibility.Collapsed;
            if (CO2Visibility == Visibility.Visible && lines-- <= 0) CO2Visibility = Visibility.Collapsed;
            if (WSVisibility == Visibility.Visible && lines-- <= 0) WSVisibility = Visibility.Collapsed;
            if (WDVisibility == Visibility.Visible && lines-- <= 0) WDVisibility = Visibility.Collapsed;
            if (AirTempVisibility == Visibility.Visible && lines-- <= 0) AirTempVisibility = Visibility.Collapsed;
            if (AirPressureVisibility == Visibility.Visible && lines-- <= 0) AirPressureVisibility = Visibility.Collapsed;
        }

        /// <summary>
        /// 新组件的显示格式：one line per sensor value, its label and token (temperature $t, humidity $AH, noise $n,
        /// PM2.5, PM10), as the editor's sensor panel reads them.
        /// </summary>
        public void initRegularContents()
        {
            // Overwrites any existing format. The three sensor labels come from the resource
            // dictionary and so follow its language, while the PM2.5 and PM10 labels are fixed
            // text.
            Regular = string.Join("\n", new[]
            {
                Global.ResourceDictionaryManager.GetResource("Temperature") + "$t",
                Global.ResourceDictionaryManager.GetResource("Humidity") + "$AH",
                Global.ResourceDictionaryManager.GetResource("Noise") + "$n",
                "PM2.5 $PM2.5",
                "PM10 $PM10"
            });
        }

        /// <summary>
        /// 把预览用的 FontWeight/FontStyle 写回 TextInfo.Font.Style
        /// </summary>
        public void StyleConvertBack()
        {
            // Without a font object there is nowhere to store the style, so the method changes
            // nothing.
            if (TextInfo?.Font == null)
                return;
            // Only FontWeights.Bold maps to BOLD; any other weight maps to NORMAL. Any style other
            // than Normal, that is Italic or Oblique, maps to ITALIC, and the two halves are
            // combined with a bitwise OR.
            TextInfo.Font.Style = (FontWeight == FontWeights.Bold ? CustomFontStyle.BOLD : CustomFontStyle.NORMAL)
                | (FontStyle == FontStyles.Normal ? CustomFontStyle.NORMAL : CustomFontStyle.ITALIC);
        }
    }
}
