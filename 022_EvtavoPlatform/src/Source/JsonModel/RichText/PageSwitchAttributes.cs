/*
 * Page-switch settings: the entry animation and how long each page stays on screen. Defaults are a
 * 5 second dwell and an Animation with type 0 and duration 1000. Only a change to RemainDuration
 * is forwarded to PropertyChangedAction. Replacing InAnimation is not forwarded, so animation
 * edits depend on the Animation's own callback.
 */
using Evtavo.Platform.ViewModel;
using Newtonsoft.Json;
using System;
using System.ComponentModel;

namespace Evtavo.Platform.Source.JsonModel.RichText
{
    [Serializable]
    public class PageSwitchAttributes : Evtavo.Platform.ViewModel.ViewModelBase
    {
        #region 相关数据

        /// <summary>
        /// 轮播属性-动画类型
        /// </summary>
        private Animation inAnimation;
        [JsonProperty(PropertyName = "inAnimation")]
        public Animation InAnimation
        {
            get
            {
                return inAnimation;
            }
            set
            {
                SetProperty(ref inAnimation, value);
            }
        }

        /// <summary>
        /// 驻留时长，单位默认为秒
        /// </summary>
        private int remainDuration;
        [JsonProperty(PropertyName = "remainDuration")]
        public int RemainDuration
        {
            get
            {
                return remainDuration;
            }
            set
            {
                SetProperty(ref remainDuration, value);
            }
        }
        #endregion
        /// <summary>
        /// The dwell is written straight to the field and InAnimation is set before the handler is
        /// attached, so building the defaults never fires the callback.
        /// </summary>
        public PageSwitchAttributes()
        {
            remainDuration = 5;
            this.InAnimation = new Animation() { type = 0, duration = 1000 };
            this.PropertyChanged += PageSwitchAttributes_PropertyChanged;
        }

        /// <summary>
        /// 对象释放
        /// </summary>
        ~PageSwitchAttributes()
        {
            this.PropertyChanged -= PageSwitchAttributes_PropertyChanged;
            if (PropertyChangedAction != null)
                PropertyChangedAction = null;
        }

        //属性改变，则更新整个文字区域
        private void PageSwitchAttributes_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "RemainDuration":
                    if (PropertyChangedAction != null)
                        PropertyChangedAction();
                    break;
                default:
                    break;
            }

        }

        /// <summary>
        /// Excluded from JSON and null until an owner assigns it. While it is null, RemainDuration
        /// changes go no further than the handler.
        /// </summary>
        [JsonIgnore]
        public Action PropertyChangedAction;
    }
}
