/*
 * Models the RSS widget as bindable objects. On RssMediaInfo, only the feed URL, the title and
 * publish-time switches and the three-part text style in RssTextAttributes are written to or read
 * from JSON. Every other member is marked JsonIgnore and holds editor-preview state: fonts,
 * colours, loading indicators and the list of previewed items. Each previewed entry is an
 * RSSBindingInfo kept in RSSBindingInfoList, and of that class only the title, content and pubTime
 * text serialise. Every property stores its value through the base class's SetProperty, so the
 * editor and Json.NET's property setting go through the same setter.
 */
using Evtavo.Platform.Model.JsonModel.Clock;
using Evtavo.Platform.ViewModel;
using Newtonsoft.Json;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Media;

namespace Evtavo.Platform.Model.JsonModel.Rss
{
    /// <summary>
    /// RSS 组件的属性（widget metadata）。The WPF-typed members only drive the editor preview and stay out of the JSON.
    /// </summary>
    public class RssMediaInfo : ViewModelBase
    {
        /// <summary>
        /// Saved as "url". No format check is made here, so a null or empty string is stored as
        /// given.
        /// </summary>
        private string _url;
        /// <summary>
        /// RSS 源地址
        /// </summary>
        [JsonProperty("url")]
        public string Url
        {
            get { return _url; }
            set { SetProperty(ref _url, value); }
        }

        /// <summary>
        /// Starts as a new instance, so when saved JSON lacks "textAttributes", Json.NET leaves
        /// this default in place and the member stays non-null. An explicit null in the JSON still
        /// replaces it.
        /// </summary>
        private RssTextAttributes _textAttributes = new RssTextAttributes();
        [JsonProperty("textAttributes")]
        public RssTextAttributes TextAttributes
        {
            get { return _textAttributes; }
            // Replacing the whole object goes through SetProperty here, while edits inside the
            // existing instance go through that instance's own setters.
            set { SetProperty(ref _textAttributes, value); }
        }

        /// <summary>
        /// Defaults to true, so the title is on both for a newly created widget and for saved JSON
        /// that has no "titleEnable" key.
        /// </summary>
        private bool _titleEnable = true;
        [JsonProperty("titleEnable")]
        public bool TitleEnable
        {
            get { return _titleEnable; }
            set { SetProperty(ref _titleEnable, value); }
        }

        /// <summary>
        /// Follows the same default rule as TitleEnable: when "pubTimeEnable" is absent, the
        /// publish time stays on.
        /// </summary>
        private bool _pubTimeEnable = true;
        [JsonProperty("pubTimeEnable")]
        public bool PubTimeEnable
        {
            get { return _pubTimeEnable; }
            set { SetProperty(ref _pubTimeEnable, value); }
        }

        /// <summary>
        /// The preview title style starts as Arial with normal style and weight, and each instance
        /// creates its own FontFamily object.
        /// </summary>
        private FontFamily _titleFontFamily = new FontFamily("Arial");
        [JsonIgnore]
        public FontFamily TitleFontFamily
        {
            get { return _titleFontFamily; }
            set { SetProperty(ref _titleFontFamily, value); }
        }

        /// <summary>
        /// Has no initializer, so the preview title size is 0 until something assigns it.
        /// </summary>
        private int _titleFontSize;
        [JsonIgnore]
        public int TitleFontSize
        {
            get { return _titleFontSize; }
            set { SetProperty(ref _titleFontSize, value); }
        }

        private FontStyle _titleFontStyle = FontStyles.Normal;
        [JsonIgnore]
        public FontStyle TitleFontStyle
        {
            get { return _titleFontStyle; }
            set { SetProperty(ref _titleFontStyle, value); }
        }

        private FontWeight _titleFontWeight = FontWeights.Normal;
        [JsonIgnore]
        public FontWeight TitleFontWeight
        {
            get { return _titleFontWeight; }
            set { SetProperty(ref _titleFontWeight, value); }
        }

        /// <summary>
        /// Keeps the colour as a string in whatever form the assigning code supplies; it is null
        /// until set.
        /// </summary>
        private string _titleForColor;
        [JsonIgnore]
        public string TitleForColor
        {
            get { return _titleForColor; }
            set { SetProperty(ref _titleForColor, value); }
        }

        private bool _isTitleUnderLine;
        [JsonIgnore]
        public bool IsTitleUnderLine
        {
            get { return _isTitleUnderLine; }
            set { SetProperty(ref _isTitleUnderLine, value); }
        }

        /// <summary>
        /// The content preview style repeats the title pattern: Arial, normal style and weight,
        /// size 0 and a null colour until assigned.
        /// </summary>
        private FontFamily _contentFontFamily = new FontFamily("Arial");
        [JsonIgnore]
        public FontFamily ContentFontFamily
        {
            get { return _contentFontFamily; }
            set { SetProperty(ref _contentFontFamily, value); }
        }

        private int _contentFontSize;
        [JsonIgnore]
        public int ContentFontSize
        {
            get { return _contentFontSize; }
            set { SetProperty(ref _contentFontSize, value); }
        }

        private FontStyle _contentFontStyle = FontStyles.Normal;
        [JsonIgnore]
        public FontStyle ContentFontStyle
        {
            get { return _contentFontStyle; }
            set { SetProperty(ref _contentFontStyle, value); }
        }

        private FontWeight _contentFontWeight = FontWeights.Normal;
        [JsonIgnore]
        public FontWeight ContentFontWeight
        {
            get { return _contentFontWeight; }
            set { SetProperty(ref _contentFontWeight, value); }
        }

        private string _contentForColor;
        [JsonIgnore]
        public string ContentForColor
        {
            get { return _contentForColor; }
            set { SetProperty(ref _contentForColor, value); }
        }

        private bool _isContentUnderLine;
        [JsonIgnore]
        public bool IsContentUnderLine
        {
            get { return _isContentUnderLine; }
            set { SetProperty(ref _isContentUnderLine, value); }
        }

        /// <summary>
        /// The publish-time preview style uses the same defaults as the title and content styles.
        /// </summary>
        private FontFamily _pubTimeFontFamily = new FontFamily("Arial");
        [JsonIgnore]
        public FontFamily PubTimeFontFamily
        {
            get { return _pubTimeFontFamily; }
            set { SetProperty(ref _pubTimeFontFamily, value); }
        }

        private int _pubTimeFontSize;
        [JsonIgnore]
        public int PubTimeFontSize
        {
            get { return _pubTimeFontSize; }
            set { SetProperty(ref _pubTimeFontSize, value); }
        }

        private FontStyle _pubTimeFontStyle = FontStyles.Normal;
        [JsonIgnore]
        public FontStyle PubTimeFontStyle
        {
            get { return _pubTimeFontStyle; }
            set { SetProperty(ref _pubTimeFontStyle, value); }
        }

        private FontWeight _pubTimeFontWeight = FontWeights.Normal;
        [JsonIgnore]
        public FontWeight PubTimeFontWeight
        {
            get { return _pubTimeFontWeight; }
            set { SetProperty(ref _pubTimeFontWeight, value); }
        }

        private string _pubTimeForColor;
        [JsonIgnore]
        public string PubTimeForColor
        {
            get { return _pubTimeForColor; }
            set { SetProperty(ref _pubTimeForColor, value); }
        }

        private bool _isPubTimeUnderLine;
        [JsonIgnore]
        public bool IsPubTimeUnderLine
        {
            get { return _isPubTimeUnderLine; }
            set { SetProperty(ref _isPubTimeUnderLine, value); }
        }

        /// <summary>
        /// Both loading indicators start Collapsed, so neither the loading hint nor the failure
        /// hint shows until code sets one to Visible.
        /// </summary>
        private Visibility _loadingFV = Visibility.Collapsed;
        /// <summary>
        /// 加载中提示
        /// </summary>
        [JsonIgnore]
        public Visibility LoadingFV
        {
            get { return _loadingFV; }
            set { SetProperty(ref _loadingFV, value); }
        }

        private Visibility _loadingSV = Visibility.Collapsed;
        /// <summary>
        /// 加载失败提示
        /// </summary>
        [JsonIgnore]
        public Visibility LoadingSV
        {
            get { return _loadingSV; }
            set { SetProperty(ref _loadingSV, value); }
        }

        /// <summary>
        /// Starts as an empty collection, so bindings and Add calls work before any feed is
        /// fetched. Add, Remove and Clear raise the collection's own change events, while assigning
        /// a whole new collection goes through SetProperty instead.
        /// </summary>
        private ObservableCollection<RSSBindingInfo> _rSSBindingInfoList = new ObservableCollection<RSSBindingInfo>();
        /// <summary>
        /// 预览的条目
        /// </summary>
        [JsonIgnore]
        public ObservableCollection<RSSBindingInfo> RSSBindingInfoList
        {
            get { return _rSSBindingInfoList; }
            set { SetProperty(ref _rSSBindingInfoList, value); }
        }

        /// <summary>
        /// Defaults to false and is never serialised, so a reloaded widget always starts out not
        /// loading.
        /// </summary>
        private bool _isLoadingInfo;
        [JsonIgnore]
        public bool IsLoadingInfo
        {
            get { return _isLoadingInfo; }
            set { SetProperty(ref _isLoadingInfo, value); }
        }
    }

    /// <summary>
    /// RSS 标题、正文、发布时间的文字属性
    /// </summary>
    public class RssTextAttributes : ViewModelBase
    {
        /// <summary>
        /// Title, Body and PubTime each start as their own new TextAttributesContent, so a fresh
        /// widget has three separate styles and editing one does not alter the others. Their JSON
        /// keys are "title", "body" and "pubTime".
        /// </summary>
        private TextAttributesContent _title = new TextAttributesContent();
        [JsonProperty("title")]
        public TextAttributesContent Title
        {
            get { return _title; }
            set { SetProperty(ref _title, value); }
        }

        private TextAttributesContent _body = new TextAttributesContent();
        [JsonProperty("body")]
        public TextAttributesContent Body
        {
            get { return _body; }
            set { SetProperty(ref _body, value); }
        }

        private TextAttributesContent _pubTime = new TextAttributesContent();
        [JsonProperty("pubTime")]
        public TextAttributesContent PubTime
        {
            get { return _pubTime; }
            set { SetProperty(ref _pubTime, value); }
        }
    }

    /// <summary>
    /// 预览中的一条 RSS：文字、样式来源（DC）、字体和可见性
    /// </summary>
    public class RSSBindingInfo : ViewModelBase
    {
        /// <summary>
        /// Only Title, Content and PubTime of an entry carry JsonProperty; every other member of
        /// this class is JsonIgnore.
        /// </summary>
        private string _title;
        [JsonProperty("title")]
        public string Title
        {
            get { return _title; }
            set { SetProperty(ref _title, value); }
        }

        /// <summary>
        /// Typed as object, so any value can be assigned and no type is checked at compile time.
        /// ContentDC and PubTimeDC work the same way.
        /// </summary>
        private object _titleDC;
        [JsonIgnore]
        public object TitleDC
        {
            get { return _titleDC; }
            set { SetProperty(ref _titleDC, value); }
        }

        /// <summary>
        /// Unlike in RssMediaInfo, the per-entry font families have no initializer and stay null
        /// until assigned.
        /// </summary>
        private FontFamily _titleFontFamily;
        [JsonIgnore]
        public FontFamily TitleFontFamily
        {
            get { return _titleFontFamily; }
            set { SetProperty(ref _titleFontFamily, value); }
        }

        /// <summary>
        /// Has no initializer, so it starts at the enum's zero value, Visibility.Visible, unlike
        /// the Collapsed defaults used elsewhere in this file. PubTimeVisible behaves the same way,
        /// and content has no visibility member in this class.
        /// </summary>
        private Visibility _titleVisible;
        [JsonIgnore]
        public Visibility TitleVisible
        {
            get { return _titleVisible; }
            set { SetProperty(ref _titleVisible, value); }
        }

        /// <summary>
        /// Saved as "content"; the entry text is stored exactly as assigned, and null is allowed.
        /// </summary>
        private string _content;
        [JsonProperty("content")]
        public string Content
        {
            get { return _content; }
            set { SetProperty(ref _content, value); }
        }

        private object _contentDC;
        [JsonIgnore]
        public object ContentDC
        {
            get { return _contentDC; }
            set { SetProperty(ref _contentDC, value); }
        }

        private FontFamily _contentFontFamily;
        [JsonIgnore]
        public FontFamily ContentFontFamily
        {
            get { return _contentFontFamily; }
            set { SetProperty(ref _contentFontFamily, value); }
        }

        /// <summary>
        /// Keeps the publish time as a string rather than a date, so no parsing or time-zone
        /// handling happens in this class.
        /// </summary>
        private string _pubTime;
        [JsonProperty("pubTime")]
        public string PubTime
        {
            get { return _pubTime; }
            set { SetProperty(ref _pubTime, value); }
        }

        private object _pubTimeDC;
        [JsonIgnore]
        public object PubTimeDC
        {
            get { return _pubTimeDC; }
            set { SetProperty(ref _pubTimeDC, value); }
        }

        private FontFamily _pubTimeFontFamily;
        [JsonIgnore]
        public FontFamily PubTimeFontFamily
        {
            get { return _pubTimeFontFamily; }
            set { SetProperty(ref _pubTimeFontFamily, value); }
        }

        private Visibility _pubTimeVisible;
        [JsonIgnore]
        public Visibility PubTimeVisible
        {
            get { return _pubTimeVisible; }
            set { SetProperty(ref _pubTimeVisible, value); }
        }

        /// <summary>
        /// For title, publish time and content alike, per-entry sizes start at 0, weights and
        /// styles at Normal, and colour strings at null.
        /// </summary>
        private int _titleFontSize;
        [JsonIgnore]
        public int TitleFontSize
        {
            get { return _titleFontSize; }
            set { SetProperty(ref _titleFontSize, value); }
        }

        private FontWeight _titleFontWeight = FontWeights.Normal;
        [JsonIgnore]
        public FontWeight TitleFontWeight
        {
            get { return _titleFontWeight; }
            set { SetProperty(ref _titleFontWeight, value); }
        }

        private FontStyle _titleFontStyle = FontStyles.Normal;
        [JsonIgnore]
        public FontStyle TitleFontStyle
        {
            get { return _titleFontStyle; }
            set { SetProperty(ref _titleFontStyle, value); }
        }

        private string _titleForColor;
        [JsonIgnore]
        public string TitleForColor
        {
            get { return _titleForColor; }
            set { SetProperty(ref _titleForColor, value); }
        }

        private int _pubTimeFontSize;
        [JsonIgnore]
        public int PubTimeFontSize
        {
            get { return _pubTimeFontSize; }
            set { SetProperty(ref _pubTimeFontSize, value); }
        }

        private FontWeight _pubTimeFontWeight = FontWeights.Normal;
        [JsonIgnore]
        public FontWeight PubTimeFontWeight
        {
            get { return _pubTimeFontWeight; }
            set { SetProperty(ref _pubTimeFontWeight, value); }
        }

        private FontStyle _pubTimeFontStyle = FontStyles.Normal;
        [JsonIgnore]
        public FontStyle PubTimeFontStyle
        {
            get { return _pubTimeFontStyle; }
            set { SetProperty(ref _pubTimeFontStyle, value); }
        }

        private string _pubTimeForColor;
        [JsonIgnore]
        public string PubTimeForColor
        {
            get { return _pubTimeForColor; }
            set { SetProperty(ref _pubTimeForColor, value); }
        }

        private int _contentFontSize;
        [JsonIgnore]
        public int ContentFontSize
        {
            get { return _contentFontSize; }
            set { SetProperty(ref _contentFontSize, value); }
        }

        private FontWeight _contentFontWeight = FontWeights.Normal;
        [JsonIgnore]
        public FontWeight ContentFontWeight
        {
            get { return _contentFontWeight; }
            set { SetProperty(ref _contentFontWeight, value); }
        }

        private FontStyle _contentFontStyle = FontStyles.Normal;
        [JsonIgnore]
        public FontStyle ContentFontStyle
        {
            get { return _contentFontStyle; }
            set { SetProperty(ref _contentFontStyle, value); }
        }

        private string _contentForColor;
        [JsonIgnore]
        public string ContentForColor
        {
            get { return _contentForColor; }
            set { SetProperty(ref _contentForColor, value); }
        }
    }
}
