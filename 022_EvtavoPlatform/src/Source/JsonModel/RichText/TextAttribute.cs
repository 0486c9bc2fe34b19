/*
 * Holds the attribute table of a rich text. TextAttribute pairs an integer Key with a
 * TextProperty. TextProperty holds a run's formatting: colours, font, shadow, stroke and letter
 * spacing, each serialized under a camel-case name. The TextAttribute constructor supplies an
 * empty TextProperty, so TextInfo starts non-null but the Font inside it starts null. TextProperty
 * forwards only TextColor changes to its optional PropertyChangedAction and passes it the new
 * colour string.
 */
using Evtavo.Platform.ViewModel;
using Newtonsoft.Json;
using System;
using System.ComponentModel;

namespace Evtavo.Platform.Source.JsonModel.RichText
{
    [Serializable]
    public class TextAttribute : Evtavo.Platform.ViewModel.ViewModelBase
    {
        #region 相关数据
        /// <summary>
        /// 属性集合中唯一索引值
        /// </summary>
        private int key;
        [JsonProperty(PropertyName = "key")]
        public int Key
        {
            get
            {
                return key;
            }
            set
            {
                SetProperty(ref key, value);
            }
        }

        /// <summary>
        /// 设定文本属性集
        /// </summary>
        private TextProperty textInfo;
        /// <summary>
        /// Serialized as "attributes" rather than under the property's own name.
        /// </summary>
        [JsonProperty(PropertyName = "attributes")]
        public TextProperty TextInfo
        {
            get
            {
                return textInfo;
            }
            set
            {
                SetProperty(ref textInfo, value);
            }
        }
        #endregion

        public TextAttribute()
        {
            // Only the TextProperty itself is created. Its Font, colours and shadow values stay
            // null or zero until set, as RichTextInfo(string) does.
            textInfo = new TextProperty();
        }
    }
    [Serializable]
    public class TextProperty : Evtavo.Platform.ViewModel.ViewModelBase
    {
        /// <summary>
        /// Unlike the other callbacks in this model, it receives the changed value. It is excluded
        /// from JSON and may stay null, in which case TextColor changes go no further.
        /// </summary>
        [JsonIgnore]
        public Action<object> PropertyChangedAction;
        /// <summary>
        /// 背景颜色，如果不是全局，则为部分背景。
        /// </summary>
        private String backgroundColor;
        [JsonProperty(PropertyName = "backgroundColor")]
        public String BackgroundColor
        {
            get
            {
                return backgroundColor;
            }
            set
            {
                SetProperty(ref backgroundColor, value);
            }
        }
        /// <summary>
        /// 文字颜色
        /// </summary>
        private String textColor;
        [JsonProperty(PropertyName = "textColor")]
        public String TextColor
        {
            get
            {
                return textColor;
            }
            set
            {
                SetProperty(ref textColor, value);
            }
        }

        /// <summary>
        /// 字体属性
        /// </summary>
        private CustomFont font;
        [JsonProperty(PropertyName = "font")]
        public CustomFont Font
        {
            get
            {
                return font;
            }
            set
            {
                SetProperty(ref font, value);
            }
        }

        /// <summary>
        /// 文字是否带阴影
        /// </summary>
        private bool shadowEnable;
        [JsonProperty(PropertyName = "shadowEnable")]
        public bool ShadowEnable
        {
            get
            {
                return shadowEnable;
            }
            set
            {
                SetProperty(ref shadowEnable, value);
            }
        }

        /// <summary>
        /// 阴影范围
        /// </summary>
        private int shadowRadius;
        /// <summary>
        /// The radius and the Dx/Dy offsets are plain integers; RichTextInfo(string) uses 10, 2 and
        /// 2 with ShadowEnable false.
        /// </summary>
        [JsonProperty(PropertyName = "shadowRadius")]
        public int ShadowRadius
        {
            get
            {
                return shadowRadius;
            }
            set
            {
                SetProperty(ref shadowRadius, value);
            }
        }

        private int shadowDx;
        [JsonProperty(PropertyName = "shadowDx")]
        public int ShadowDx
        {
            get
            {
                return shadowDx;
            }
            set
            {
                SetProperty(ref shadowDx, value);
            }
        }

        private int shadowDy;
        [JsonProperty(PropertyName = "shadowDy")]
        public int ShadowDy
        {
            get
            {
                return shadowDy;
            }
            set
            {
                SetProperty(ref shadowDy, value);
            }
        }

        /// <summary>
        /// 阴影颜色
        /// </summary>
        private string shadowColor;
        [JsonProperty(PropertyName = "shadowColor")]
        public string ShadowColor
        {
            get
            {
                return shadowColor;
            }
            set
            {
                SetProperty(ref shadowColor, value);
            }
        }

        /// <summary>
        /// 描边，true，带描边，false，不带描边
        /// </summary>
        private bool _strokeEnable;
        /// <summary>
        /// The stroke settings are independent of the shadow ones. StrokeWidth and StrokeColor are
        /// kept whether or not StrokeEnable is true, and the three start as false, 0 and null.
        /// </summary>
        [JsonProperty(PropertyName = "strokeEnable")]
        public bool StrokeEnable
        {
            get { return _strokeEnable; }
            set { SetProperty(ref _strokeEnable, value); }
        }

        private int _strokeWidth;
        [JsonProperty(PropertyName = "strokeWidth")]
        public int StrokeWidth
        {
            get { return _strokeWidth; }
            set { SetProperty(ref _strokeWidth, value); }
        }

        private string _strokeColor;
        [JsonProperty(PropertyName = "strokeColor")]
        public string StrokeColor
        {
            get { return _strokeColor; }
            set { SetProperty(ref _strokeColor, value); }
        }

        /// <summary>
        /// Per-attribute integer letter spacing, distinct from RichTextInfo's "px" string and
        /// Paragraph's value.
        /// </summary>
        private int _letterSpacing;
        [JsonProperty(PropertyName = "letterSpacing")]
        public int LetterSpacing
        {
            get { return _letterSpacing; }
            set { SetProperty(ref _letterSpacing, value); }
        }

        public TextProperty()
        {
            this.PropertyChanged += TextProperty_PropertyChanged;
        }

        /// <summary>
        /// Example: setting TextColor to "#00FF00" calls PropertyChangedAction("#00FF00"). Font,
        /// background, shadow and stroke changes are not forwarded.
        /// </summary>
        private void TextProperty_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "TextColor":
                    if (PropertyChangedAction != null)
                        PropertyChangedAction(TextColor);
                    break;
                default:
                    break;
            }
        }
    }
}
