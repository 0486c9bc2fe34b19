/*
 * Display mode of a text block. It holds a static or scrolling type, single-line or multi-line
 * scrolling, and nested page-switch, scroll and offset settings, each serialized under a
 * camel-case JSON name. The constructor always creates fresh nested objects and uses isTable only
 * to pick the initial type. After construction only a change to Type is forwarded to
 * PropertyChangedAction; replacing the nested objects or toggling SingleLine is not.
 */
using Evtavo.Platform.ViewModel;
using Newtonsoft.Json;
using Evtavo.Platform.Model.JsonModel.RichText;
using System;
using System.ComponentModel;

namespace Evtavo.Platform.Source.JsonModel.RichText
{
    [Serializable]
    public class DisplayStyle : Evtavo.Platform.ViewModel.ViewModelBase
    {
        #region 常规属性
        /// <summary>
        /// 静态文字展示模式，filpover模式下自动匹配
        /// </summary>
        private SwitchingType type;
        [JsonProperty(PropertyName = "type")]
        public SwitchingType Type
        {
            get
            {
                return type;
            }
            set
            {
                SetProperty(ref type, value);
            }
        }

        /// <summary>
        /// 是否单行显示，是，单行文字滚动 ；否，多行文字滚动
        /// </summary>
        private bool singleLine;
        [JsonProperty(PropertyName = "singleLine")]
        public bool SingleLine
        {
            get
            {
                return singleLine;
            }
            set
            {
                SetProperty(ref singleLine, value);
            }
        }

        /// <summary>
        /// 翻页模式属性
        /// </summary>
        private PageSwitchAttributes pageSwitchAttributes;
        [JsonProperty(PropertyName = "pageSwitchAttributes")]
        public PageSwitchAttributes PageSwitchAttributes
        {
            get
            {
                return pageSwitchAttributes;
            }
            set
            {
                SetProperty(ref pageSwitchAttributes, value);
            }
        }

        /// <summary>
        /// 滚动模式属性
        /// </summary>
        private ScrollAttributes scrollAttributes;
        [JsonProperty(PropertyName = "scrollAttributes")]
        public ScrollAttributes ScrollAttributes
        {
            get
            {
                return scrollAttributes;
            }
            set
            {
                SetProperty(ref scrollAttributes, value);
            }
        }

        /// <summary>
        /// 偏移属性
        /// </summary>
        private OffsetAttributes _offset;
        [JsonProperty(PropertyName = "offset")]
        public OffsetAttributes TextOffset
        {
            get
            {
                return _offset;
            }
            set
            {
                SetProperty(ref _offset, value);
            }
        }
        #endregion
        /// <summary>
        /// Example: new DisplayStyle(true) starts as STATIC and new DisplayStyle() as SCROLL; both
        /// get a default PageSwitchAttributes with a 5 second dwell and a default ScrollAttributes.
        /// The handler is attached last, so the constructor's own assignments, including TextOffset
        /// through its setter, never reach the callback.
        /// </summary>
        public DisplayStyle(bool isTable = false)
        {
            if (isTable)
            {
                type = SwitchingType.STATIC;
                pageSwitchAttributes = new PageSwitchAttributes();
                scrollAttributes = new ScrollAttributes();
                TextOffset = new OffsetAttributes();
            }
            else
            {
                type = SwitchingType.SCROLL;
                pageSwitchAttributes = new PageSwitchAttributes();
                scrollAttributes = new ScrollAttributes();
                TextOffset = new OffsetAttributes();
            }
            
            this.PropertyChanged += DisplayStyle_PropertyChanged;
        }


        /// <summary>
        /// 对象释放
        /// </summary>
        ~DisplayStyle()
        {
            this.PropertyChanged -= DisplayStyle_PropertyChanged;
            if (PropertyChangedAction != null)
                PropertyChangedAction = null;
        }

        //属性改变，则更新整个文字区域
        private void DisplayStyle_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "Type":
                    if (PropertyChangedAction != null)
                    {
                        PropertyChangedAction();
                    }
                    break;
                default:
                    break;
            }

        }

        /// <summary>
        /// Not serialized. In an object initializer that sets Type before this field, the first
        /// Type value does not fire the callback.
        /// </summary>
        [JsonIgnore]
        public Action PropertyChangedAction;
    }
}
