/*
 * View model for one text item that keeps two forms of the text side by side. One is a WPF
 * FlowDocument stored as a XAML string in RichText; the other is the structured RichTextContent
 * serialized as JSON. LineSpacing reads and rewrites the XAML directly. Callbacks from the nested
 * display, page, animation and scroll-effect objects, and changes to four of this class's own
 * properties, all lead to UpdateConfigValue. All of this syncing is gated by IsLoadingInfo, which
 * starts true, so values can be assigned freely during loading and syncing starts only once the
 * flag is cleared.
 */
using Evtavo.Platform.ViewModel;
using Newtonsoft.Json;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;


namespace Evtavo.Platform.Source.JsonModel.RichText
{
    /// <summary>
    /// 描述字符串json内容
    /// </summary>
    public partial class RichTextInfo : Evtavo.Platform.ViewModel.ViewModelBase
    {
        /// <summary>
        /// While true, neither the nested callbacks nor the RichText setter do any work, which lets
        /// an item be built or loaded without triggering sync. Clearing it enables the
        /// UpdateConfigValue and SetTextValue calls.
        /// </summary>
        [JsonIgnore]
        public bool IsLoadingInfo = true;

        #region 平台自带属性
        /// <summary>
        /// Has no JsonProperty, so Newtonsoft writes it under its own name. The constructor that
        /// takes a text sets it to null.
        /// </summary>
        private string itemSource;
        public string ItemSource
        {
            get { return itemSource; }
            set { SetProperty(ref itemSource, value); }
        }
        #endregion
        #region 文字属性
        private RichTextContent content;
        /// <summary>
        /// 富文本内容
        /// </summary>
        [JsonProperty(PropertyName = "content")]
        public RichTextContent Content
        {
            get { return content; }
            set { SetProperty(ref content, value); }
        }

        /// <summary>
        /// A CSS-like string with a px suffix, separate from the integer letter spacing in
        /// TextProperty and Paragraph.
        /// </summary>
        private string _letterSpacing = "0px";
        /// <summary>
        /// 数字字体间距
        /// </summary>
        public string LetterSpacing
        {
            get { return _letterSpacing; }
            set
            {
                // Appends the unit when it is missing: "3" becomes "3px" and "3px" is kept. The
                // check is case-sensitive.
                if (!value.Contains("px"))
                {
                    value = value + "px";
                }
                SetProperty(ref _letterSpacing, value);
            }
        }
        #endregion


        #region 全局属性
        /// <summary>
        /// Holds the last assigned string. Apart from the zero case, the getter reports the line
        /// height found in RichText rather than this string.
        /// </summary>
        private string _lineSpacing = "0";
        /// <summary>
        /// 文字行间距
        /// </summary>
        public string LineSpacing
        {
            get
            {
                // Zero in either form returns "0px" without parsing any XAML.
                if (_lineSpacing == "0" || _lineSpacing == "0px")
                    return "0px";
                if (_richText != null)
                {
                    string t = this._richText;
                    if (t != null && t.Contains("<FlowDocument"))
                    {
                        // The whole XAML is parsed on every read. Example: a document with
                        // LineHeight="24" returns "24px". A document whose line height is unset
                        // reports NaN, which is replaced by 1 and returned as "1px".
                        FlowDocument flowDocument = (FlowDocument)XamlReader.Load(new System.IO.MemoryStream(System.Text.Encoding.UTF8.GetBytes(t)));
                        if (flowDocument.LineHeight.ToString() == "NaN")
                        {
                            flowDocument.LineHeight = 1f;
                        }
                        return flowDocument.LineHeight.ToString() + "px";
                    }
                }
                // Reached when the stored value is non-zero but RichText is null or is not a
                // FlowDocument.
                return "0px";
            }
            set
            {
                // When RichText holds a FlowDocument, the value is applied to its LineHeight and
                // the document is written back through RichText. Otherwise only the string is
                // stored.
                if (_richText != null && value != null)
                {
                    string t = this._richText;
                    if (t != null && t.Contains("<FlowDocument"))
                    {
                        FlowDocument flowDocument = (FlowDocument)XamlReader.Load(new System.IO.MemoryStream(System.Text.Encoding.UTF8.GetBytes(t)));

                        int space;
                        // Accepts "5", "5px" or "5PX": the value is lowercased, the unit is
                        // stripped and the rest is parsed, so "5px" gives LineHeight 5. A
                        // non-numeric value leaves LineHeight alone, but the unchanged document is
                        // still saved back below.
                        if (int.TryParse(value.ToLower().Replace("px", String.Empty), out space))
                        {
                            // Zero or negative values set LineHeight to 1 and store the string as
                            // given. Example: "-3" is stored and the getter then reads the
                            // document and returns "1px"; "0" is stored and the getter returns
                            // "0px".
                            if (space > 0)
                            {
                                flowDocument.LineHeight = space;
                            }
                            else
                            {
                                SetProperty(ref _lineSpacing, value);
                                flowDocument.LineHeight = 1;
                            }
                        }
                        // Going through the RichText setter means the saved XAML passes the
                        // Table/Image filter and, once loading is over, triggers SetTextValue.
                        this.RichText = XamlWriter.Save(flowDocument);
                    }
                }
                SetProperty(ref _lineSpacing, value);
            }

        }

        /// <summary>
        /// Default document: an empty red run in a paragraph with font size 12 and LineHeight 1, so
        /// LineSpacing has a FlowDocument to parse from the start.
        /// </summary>
        private string _richText = "<FlowDocument LineHeight=\"1\" AllowDrop=\"True\" xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\" FontSize=\"12\" Foreground=\"#FF0000\" Background=\"#00FFFFFF\" FontFamily=\"Microsoft YaHei\" ><Paragraph FontSize=\"12\" Foreground=\"#FF0000\"  FontFamily=\"Microsoft YaHei\" ><Run Foreground=\"#FF0000\" ></Run></Paragraph></FlowDocument>";

        /// <summary>
        /// 文字
        /// </summary>
        public string RichText
        {
            get { return _richText; }
            set
            {
                if (!string.IsNullOrWhiteSpace(value))
                {
                    // Text containing a Table or Image element is discarded. The setter calls
                    // itself with an empty string, which passes this filter and stores "" instead.
                    if (value.Contains("<Table") || value.Contains("<Image"))
                    {
                        this.RichText = "";
                        return;
                    }
                }
                SetProperty(ref _richText, value);
                // A new text reaches SetTextValue only after loading has finished.
                if (!IsLoadingInfo)
                {
                    SetTextValue();
                }
            }
        }

        /// <summary>
        /// 文本抗锯齿  1 ： 开启  0 ；未开启
        /// </summary>
        private bool textAntialiasing;
        [JsonProperty(PropertyName = "textAntialiasing")]
        public bool TextAntialiasing
        {
            get { return textAntialiasing; }
            set { SetProperty(ref textAntialiasing, value); }
        }

        /// <summary>
        /// Public backing field for DuritionType. The property writes it directly, without
        /// SetProperty.
        /// </summary>
        public int _duritionType;
        [JsonProperty(PropertyName = "duritionType")]
        public int DuritionType
        {
            get
            {
                return this._duritionType;
            }
            set
            {
                this._duritionType = value;
            }
        }
        #endregion

        #region 新版富文本全局属性

        /// <summary>
        /// Starts as the ToString form of VTextAlignment.TOP, and the horizontal one below as that
        /// of HTextAlignment.LEFT.
        /// </summary>
        private string _verTextAlignment = VTextAlignment.TOP.ToString();
        /// <summary>
        /// 垂直对齐
        /// </summary>
        public string VerTextAlignment
        {
            get { return _verTextAlignment; }
            set { SetProperty(ref _verTextAlignment, value); }
        }

        private string _horTextAlignment = HTextAlignment.LEFT.ToString();
        /// <summary>
        /// 水平对齐右键
        /// </summary>
        public string HorTextAlignment
        {
            get { return _horTextAlignment; }
            set { SetProperty(ref _horTextAlignment, value); }
        }

        /// <summary>
        /// Has no JsonProperty and is not part of RichTextContent. A change to it is not one of the
        /// names RichTextInfo_PropertyChanged handles.
        /// </summary>
        private FontFamily _allFontFamily;
        /// <summary>
        /// 字体
        /// </summary>
        public FontFamily AllFontFamily
        {
            get { return _allFontFamily; }
            set { SetProperty(ref _allFontFamily, value); }
        }
        #endregion


        #region 新内容对象

        /// <summary>
        /// 初始化
        /// </summary>
        public RichTextInfo()
        {
            // Replaces the nested defaults that DisplayStyle, ScrollAttributes and
            // PageSwitchAttributes build in their own constructors, so that each nested object
            // carries a callback into this class. Within each initializer the settings are
            // assigned before PropertyChangedAction, so these initial values do not fire it.
            content = new RichTextContent()
            {
                DisplayStyle = new DisplayStyle()
                {
                    Type = SwitchingType.SCROLL,
                    SingleLine = true,
                    ScrollAttributes = new ScrollAttributes()
                    {
                        Effect = new ScrollEffect()
                        {
                            PropertyChangedAction = EffectPropertyChanged
                        }
                    },
                    PageSwitchAttributes = new PageSwitchAttributes()
                    {
                        InAnimation = new Animation() { PropertyChangedAction = AnimationPropertyChanged },
                        PropertyChangedAction = PagePropertyChanged
                    },
                    PropertyChangedAction = DisplayStylePropertyChanged

                }


            };


            // Subscribed last so that none of the constructor's own assignments reach
            // RichTextInfo_PropertyChanged.
            this.PropertyChanged += RichTextInfo_PropertyChanged;
        }

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="Text">初始化文本</param>
        public RichTextInfo(string Text)
        {
            // Runs before Content is set and before the handler is attached. LineSpacing "1px"
            // parses the default XAML, sets its LineHeight to 1 and writes it back through
            // RichText, all while IsLoadingInfo is still true.
            this.ItemSource = null;
            this.LineSpacing = "1px";
            // Builds a content with one paragraph, one line and one segment holding Text, plus a
            // single text attribute with a default font, colours and a disabled shadow.
            Content = new RichTextContent()
            {
                TextAttributes = new ObservableCollection<TextAttribute>()
                    {
                        new TextAttribute()
                        {
                            Key = 0,
                            TextInfo = new JsonModel.RichText.TextProperty()
                            {
                                 Font = new CustomFont(){Family = new ObservableCollection<string>(){"宋体"},Style = CustomFontStyle.NORMAL,Size = 14,IsUnderline = false},
                                 BackgroundColor = "#FFFFFF",
                                 TextColor = "#FF0000",
                                ShadowColor = "#00ff00",
                                ShadowEnable = false,
                                ShadowRadius = 10,
                                ShadowDx = 2,
                                ShadowDy = 2
                            }
                        }
                    },
                AutoPaging = true,
                Paragraphs = new ObservableCollection<Paragraph>()
                    {
                        new Paragraph()
                        {
                             BackgroundColor = "#00ff00",
                             HorizontalAlignment = "Left",
                             LetterSpacing = 0,
                             LineSpacing = 0F,
                             VerticalAlignment = "Top",
                             Lines = new ObservableCollection<Line>()
                             {
                                 new Line()
                                 {
                                     Segs = new ObservableCollection<Seg>()
                                     {
                                         new Seg()
                                         {
                                              AttributeKey = 1,
                                              Content=Text
                                         }
                                     }
                                 }
                             }
                        }
                    }
            };
            // Replaces the DisplayStyle created by RichTextContent's constructor with one whose
            // nested objects call back into this class. The scroll effect moves MARQUEE_LEFT at
            // speed 3, and pages stay for 5.
            Content.DisplayStyle = new DisplayStyle()
            {
                Type = SwitchingType.SCROLL,
                SingleLine = true,
                ScrollAttributes = new ScrollAttributes()
                {
                    Effect = new ScrollEffect()
                    {
                        MoveType = MoveType.MARQUEE_LEFT,
                        Speed = 3,
                        PropertyChangedAction = EffectPropertyChanged
                    }
                },
                PageSwitchAttributes = new PageSwitchAttributes()
                {
                    RemainDuration = 5,
                    InAnimation = new Animation() { type = 0, duration = 1000, PropertyChangedAction = AnimationPropertyChanged },
                    PropertyChangedAction = PagePropertyChanged
                }
            ,
                PropertyChangedAction = DisplayStylePropertyChanged

            };

            this.PropertyChanged += RichTextInfo_PropertyChanged;
        }


        /// <summary>
        /// This and the three callbacks below all behave the same way: they ignore the change while
        /// loading and otherwise call UpdateConfigValue.
        /// </summary>
        private void DisplayStylePropertyChanged()
        {
            if (!IsLoadingInfo)
            {
                UpdateConfigValue();
            }
        }

        private void PagePropertyChanged()
        {
            if (!IsLoadingInfo)
            {
                UpdateConfigValue();
            }

        }

        private void AnimationPropertyChanged()
        {
            if (!IsLoadingInfo)
            {
                UpdateConfigValue();
            }

        }

        private void EffectPropertyChanged()
        {
            if (!IsLoadingInfo)
            {
                UpdateConfigValue();
            }
        }

        /// <summary>
        /// Only these four global layout properties trigger a resync. RichText, Content and the
        /// other properties are not handled here.
        /// </summary>
        private void RichTextInfo_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "LetterSpacing":
                case "LineSpacing":
                case "VerTextAlignment":
                case "HorTextAlignment":
                    if (!IsLoadingInfo)
                    {
                        UpdateConfigValue();
                    }
                    break;
                default:
                    break;
            }

        }
        #endregion

        #region 辅助功能

        private void SetTextValue()
        {

            // Any exception from parsing the XAML is caught and dropped, so a malformed RichText
            // does not throw out of the RichText setter.
            try
            {
                if (this.RichText != null && this.RichText.Contains("<FlowDocument"))
                {
                    var document = (FlowDocument)XamlReader.Load(new System.IO.MemoryStream(System.Text.Encoding.UTF8.GetBytes(this.RichText)));
                }
            }
            catch (Exception)
            {
                
            }

        }

        #endregion

    }

}
