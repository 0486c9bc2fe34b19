/*
 * Scroll settings that wrap a single ScrollEffect, serialized as "effects". The constructor starts
 * with a CLOCK_WISE effect at speed 60, which both RichTextInfo constructors replace.
 */
using Evtavo.Platform.ViewModel;
using Newtonsoft.Json;
using System;

namespace Evtavo.Platform.Source.JsonModel.RichText
{
    [Serializable]
    public class ScrollAttributes : Evtavo.Platform.ViewModel.ViewModelBase
    {
        #region 相关数据
        /// <summary>
        /// 滚动模块
        /// </summary>
        private ScrollEffect effecs;
        [JsonProperty(PropertyName = "effects")]
        public ScrollEffect Effect
        {
            get
            {
                return effecs;
            }
            set
            {
                SetProperty(ref effecs, value);
            }
        }
        #endregion
        public ScrollAttributes()
        {
            effecs = new ScrollEffect() { MoveType = MoveType.CLOCK_WISE, Speed = 60 };
        }

    }
}
