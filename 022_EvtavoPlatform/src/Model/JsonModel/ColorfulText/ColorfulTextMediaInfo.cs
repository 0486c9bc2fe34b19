/*
 * Models the colorful-text widget as a tree of bindable objects: width, height and a ContentInfo.
 * ContentInfo holds the text and its type, a text block with color, font, spacing, stroke and
 * effect settings, paragraph alignment and spacing, an offset and twinkle attributes. Every nested
 * object is created with its parent, so a freshly built widget serializes a complete tree with the
 * defaults below. The WPF font values, the texture brush and the temporary texture path stay out
 * of the JSON, and nothing in these classes converts between them and the serialized fields.
 */
using Evtavo.Platform.Model.JsonModel.RichText;
using Evtavo.Platform.Source.JsonModel;
using Evtavo.Platform.Source.JsonModel.RichText;
using Evtavo.Platform.ViewModel;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace Evtavo.Platform.Model.JsonModel.ColorfulText
{
    /// <summary>
    /// 炫彩字组件的属性（widget metadata）。The WPF-typed members only drive the editor preview and stay out of the JSON.
    /// </summary>
    public class ColorfulTextMediaInfo : ViewModelBase
    {
        /// <summary>
        /// Width and Height are serialized as ints and start at 0 until set.
        /// </summary>
        private int _width;
        [JsonProperty("width")]
        public int Width
        {
            get { return _width; }
            set { SetProperty(ref _width, value); }
        }

        private int _height;
        [JsonProperty("height")]
        public int Height
        {
            get { return _height; }
            set { SetProperty(ref _height, value); }
        }

        /// <summary>
        /// ContentInfo is created eagerly, so it is non-null on a new instance; replacing it
        /// through the setter swaps the whole content subtree.
        /// </summary>
        private ColorfulTextContentInfo _contentInfo = new ColorfulTextContentInfo();
        [JsonProperty("contentInfo")]
        public ColorfulTextContentInfo ContentInfo
        {
            get { return _contentInfo; }
            set { SetProperty(ref _contentInfo, value); }
        }

        /// <summary>
        /// This preview font is looked up by family name. The serialized font lives in
        /// ContentInfo.TextProperty.Font and is not updated from this one here.
        /// </summary>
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

        /// <summary>
        /// Starts null; nothing in these classes builds it from TexturePath, so the preview shows a
        /// texture only once a brush is assigned.
        /// </summary>
        private ImageBrush _imageBrush;
        /// <summary>
        /// 纹理效果的画刷
        /// </summary>
        [JsonIgnore]
        public ImageBrush ImageBrush
        {
            get { return _imageBrush; }
            set { SetProperty(ref _imageBrush, value); }
        }

        private bool _isLoadingInfo;
        [JsonIgnore]
        public bool IsLoadingInfo
        {
            get { return _isLoadingInfo; }
            set { SetProperty(ref _isLoadingInfo, value); }
        }
    }

    /// <summary>
    /// 炫彩字的文字内容与样式
    /// </summary>
    public class ColorfulTextContentInfo : ViewModelBase
    {
        private string _content;
        [JsonProperty("content")]
        public string Content
        {
            get { return _content; }
            set { SetProperty(ref _content, value); }
        }

        /// <summary>
        /// The setter accepts any string; only the default "STATIC" is set here, and no check
        /// limits it to the two documented values.
        /// </summary>
        private string _type = "STATIC";
        /// <summary>
        /// "STATIC" 或 "SCROLL"
        /// </summary>
        [JsonProperty("type")]
        public string Type
        {
            get { return _type; }
            set { SetProperty(ref _type, value); }
        }

        private ColorfulTextProperty _textProperty = new ColorfulTextProperty();
        [JsonProperty("textProperty")]
        public ColorfulTextProperty TextProperty
        {
            get { return _textProperty; }
            set { SetProperty(ref _textProperty, value); }
        }

        private ColorfulParagraphAttributes _paragraphAttributes = new ColorfulParagraphAttributes();
        [JsonProperty("paragraphAttributes")]
        public ColorfulParagraphAttributes ParagraphAttributes
        {
            get { return _paragraphAttributes; }
            set { SetProperty(ref _paragraphAttributes, value); }
        }

        private OffsetAttributes _offset = new OffsetAttributes();
        [JsonProperty("offset")]
        public OffsetAttributes Offset
        {
            get { return _offset; }
            set { SetProperty(ref _offset, value); }
        }

        private TwinkleAttributes _twinkleAttributes = new TwinkleAttributes();
        [JsonProperty("twinkleAttributes")]
        public TwinkleAttributes TwinkleAttributes
        {
            get { return _twinkleAttributes; }
            set { SetProperty(ref _twinkleAttributes, value); }
        }
    }

    /// <summary>
    /// 炫彩字的文字属性：颜色、描边、字间距和特效
    /// </summary>
    public class ColorfulTextProperty : ViewModelBase
    {
        /// <summary>
        /// Colors are stored as strings rather than WPF Color values, so they serialize as text and
        /// are not parsed here.
        /// </summary>
        private string _textColor = "#FFFFFFFF";
        [JsonProperty("textColor")]
        public string TextColor
        {
            get { return _textColor; }
            set { SetProperty(ref _textColor, value); }
        }

        private CustomFont _font = new CustomFont();
        [JsonProperty("font")]
        public CustomFont Font
        {
            get { return _font; }
            set { SetProperty(ref _font, value); }
        }

        private double _letterSpacing;
        [JsonProperty("letterSpacing")]
        public double LetterSpacing
        {
            get { return _letterSpacing; }
            set { SetProperty(ref _letterSpacing, value); }
        }

        /// <summary>
        /// Stroke starts disabled with a null color and zero width; enabling it without setting
        /// StrokeColor leaves the color null.
        /// </summary>
        private bool _strokeEnable;
        [JsonProperty("strokeEnable")]
        public bool StrokeEnable
        {
            get { return _strokeEnable; }
            set { SetProperty(ref _strokeEnable, value); }
        }

        private string _strokeColor;
        [JsonProperty("strokeColor")]
        public string StrokeColor
        {
            get { return _strokeColor; }
            set { SetProperty(ref _strokeColor, value); }
        }

        private int _strokeWidth;
        [JsonProperty("strokeWidth")]
        public int StrokeWidth
        {
            get { return _strokeWidth; }
            set { SetProperty(ref _strokeWidth, value); }
        }

        /// <summary>
        /// EffectTypeInfo exists even while ColorfulEnable is false, so its effect type, colors and
        /// texture path are written to the JSON either way.
        /// </summary>
        private bool _colorfulEnable;
        [JsonProperty("colorfulEnable")]
        public bool ColorfulEnable
        {
            get { return _colorfulEnable; }
            set { SetProperty(ref _colorfulEnable, value); }
        }

        private ColorfulTextEffectTypeInfo _effectTypeInfo = new ColorfulTextEffectTypeInfo();
        [JsonProperty("effectTypeInfo")]
        public ColorfulTextEffectTypeInfo EffectTypeInfo
        {
            get { return _effectTypeInfo; }
            set { SetProperty(ref _effectTypeInfo, value); }
        }
    }

    /// <summary>
    /// 炫彩字的段落属性
    /// </summary>
    public class ColorfulParagraphAttributes : ViewModelBase
    {
        /// <summary>
        /// Alignments are plain strings defaulting to "CENTER", not WPF alignment enums, so any
        /// text is accepted and written as given.
        /// </summary>
        private string _horizontalAlignment = "CENTER";
        [JsonProperty("horizontalAlignment")]
        public string HorizontalAlignment
        {
            get { return _horizontalAlignment; }
            set { SetProperty(ref _horizontalAlignment, value); }
        }

        private string _verticalAlignment = "CENTER";
        [JsonProperty("verticalAlignment")]
        public string VerticalAlignment
        {
            get { return _verticalAlignment; }
            set { SetProperty(ref _verticalAlignment, value); }
        }

        private double _lineSpacing;
        [JsonProperty("lineSpacing")]
        public double LineSpacing
        {
            get { return _lineSpacing; }
            set { SetProperty(ref _lineSpacing, value); }
        }
    }

    /// <summary>
    /// 炫彩字特效：渐变颜色或纹理图片
    /// </summary>
    public class ColorfulTextEffectTypeInfo : ViewModelBase
    {
        /// <summary>
        /// Holds the enum's default, the member with value 0, until set.
        /// </summary>
        private ColorfulTextEffectType _effectType;
        [JsonProperty("effectType")]
        public ColorfulTextEffectType EffectType
        {
            get { return _effectType; }
            set { SetProperty(ref _effectType, value); }
        }

        /// <summary>
        /// This is a plain List, not an observable collection, so Add or Remove on it raises no
        /// change notification; only assigning a new list goes through SetProperty.
        /// </summary>
        private List<string> _colorList = new List<string>();
        [JsonProperty("colorList")]
        public List<string> ColorList
        {
            get { return _colorList; }
            set { SetProperty(ref _colorList, value); }
        }

        private string _texturePath;
        [JsonProperty("texturePath")]
        public string TexturePath
        {
            get { return _texturePath; }
            set { SetProperty(ref _texturePath, value); }
        }

        /// <summary>
        /// Kept apart from TexturePath and excluded from the JSON; nothing here copies it over, so
        /// only TexturePath survives serialization.
        /// </summary>
        private string _tempTexturePath;
        [JsonIgnore]
        public string TempTexturePath
        {
            get { return _tempTexturePath; }
            set { SetProperty(ref _tempTexturePath, value); }
        }
    }
}
