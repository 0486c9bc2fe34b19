/*
 * Font settings for a text attribute: a family list, style, size and underline. The constructor
 * subscribes to the object's own PropertyChanged event, and the handler filters by property name.
 * Only family and size changes reach the optional PropertyChangedAction callback; Style and
 * IsUnderline are never forwarded. The finalizer detaches both the handler and the callback.
 */
using Evtavo.Platform.ViewModel;
using Newtonsoft.Json;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Evtavo.Platform.Source.JsonModel.RichText
{
    [Serializable]
    public class CustomFont : Evtavo.Platform.ViewModel.ViewModelBase
    {

        public CustomFont()
        {
            this.PropertyChanged += CustomFont_PropertyChanged;
        }
        /// <summary>
        /// 对象释放
        /// </summary>
        ~CustomFont()
        {
            this.PropertyChanged -= CustomFont_PropertyChanged;
            if (PropertyChangedAction != null)
                PropertyChangedAction = null;
        }
        //属性改变，则更新整个文字区域
        private void CustomFont_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "Family":
                case "Size":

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
        /// Kept out of JSON, so a deserialized font has no callback until an owner assigns one.
        /// While it is null, family and size changes go no further than this handler.
        /// </summary>
        [JsonIgnore]
        public Action PropertyChangedAction;

        /// <summary>
        /// 字体名称
        /// </summary>
        private ObservableCollection<string> family;
        [JsonProperty(PropertyName = "family")]
        public ObservableCollection<string> Family
        {
            get
            {
                return family;
            }
            set
            {
                SetProperty(ref family, value);
            }
        }
        /// <summary>
        /// 字体样式
        /// </summary>
        private CustomFontStyle style;
        [JsonProperty(PropertyName = "style")]
        public CustomFontStyle Style
        {
            get
            {
                return style;
            }
            set
            {
                SetProperty(ref style, value);
            }
        }

        /// <summary>
        /// 字体大小
        /// </summary>
        private int size;
        [JsonProperty(PropertyName = "size")]
        public int Size
        {
            get
            {
                return size;
            }
            set
            {
                SetProperty(ref size, value);
            }
        }

        /// <summary>
        /// 字体是否有下划线
        /// </summary>
        private bool isUnderline;
        [JsonProperty(PropertyName = "isUnderline")]
        public bool IsUnderline
        {
            get
            {
                return isUnderline;
            }
            set
            {
                SetProperty(ref isUnderline, value);
            }
        }
    }
}
