/*
 * Holds scroll effect settings as bindable, JSON-mapped properties: speed, movement type (written
 * as "animation"), head-to-tail joining with its spacing, and a per-pixel speed flag. Each object
 * subscribes to its own PropertyChanged event and forwards changes to those five property names to
 * the single optional PropertyChangedAction, which Border uses to refresh its stored values.
 * CopyOfScrollEffect repeats the same shape and JSON names with a float speed, so the same JSON
 * can fill either type.
 */
using Newtonsoft.Json;
using Evtavo.Platform.ViewModel;
using System;
using System.ComponentModel;

namespace Evtavo.Platform.Source.JsonModel
{
    [Serializable]
    public class ScrollEffect : ViewModelBase
    {      
        #region 字段          
        /// <summary>
        /// moveType starts at the enum's default value; speed 60 and spacing "10" apply until set.
        /// </summary>
        private MoveType moveType;
        private int speed = 60;
        private bool _isHeadTail;
        private string _headTailSpacing = "10";
        private bool _speedByPixelEnable;
        /// <summary>
        /// Excluded from JSON; null until assigned, and checked for null before each call.
        /// </summary>
        [JsonIgnore]
        public Action PropertyChangedAction;        
        #endregion
        /// <summary>
        /// The handler is attached before any property is set by a deserializer or caller, so later
        /// changes to the watched properties are forwarded.
        /// </summary>
        public ScrollEffect()
        {
                       
            PropertyChanged += ScrollEffect_PropertyChanged;
        }
        /// <summary>
        /// Detaches the handler and drops the callback when the object is finalized, which happens
        /// only through the garbage collector, never at a fixed time.
        /// </summary>
        ~ScrollEffect()
        {
            PropertyChanged -= ScrollEffect_PropertyChanged;
            if (PropertyChangedAction != null)
                PropertyChangedAction = null;
        }

        /// <summary>
        /// Names are matched exactly and case-sensitively; only these five reach
        /// PropertyChangedAction.
        /// </summary>
        private void ScrollEffect_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "Speed":
                case "MoveType":
                case "SpeedByPixelEnable":
                case "IsHeadTail":
                case "HeadTailSpacing":
                    if (PropertyChangedAction != null)
                        PropertyChangedAction();
                    break;
            }
        }

        #region 属性
        /// <summary>
        /// 滚动速度
        /// 单位：像素每秒
        /// </summary>
        [JsonProperty("speed")]
        public int Speed
        {
            get { return speed; }
            set { SetProperty(ref speed, value); }
        }

        /// <summary>
        /// 动画类型
        /// </summary>
        [JsonProperty("animation")]
        public MoveType MoveType
        {
            get { return moveType; }
            set { SetProperty(ref moveType, value); }
        }
        /// <summary>
        /// 首尾相连
        /// </summary>
        [JsonProperty("isHeadTail")]
        public Boolean IsHeadTail
        {
            get { return _isHeadTail; }
            set { SetProperty(ref _isHeadTail, value); }
        }
        /// <summary>
        /// Kept as text rather than a number.
        /// </summary>
        [JsonProperty("headTailSpacing")]
        /// <summary>
        /// 首尾间距
        /// </summary>
        public String HeadTailSpacing
        {
            get { return _headTailSpacing; }
            set { SetProperty(ref _headTailSpacing, value); }
        }
        /// <summary>
        /// 速率按照像素计算
        /// </summary>
        [JsonProperty("speedByPixelEnable")]
        public Boolean SpeedByPixelEnable
        {
            get { return _speedByPixelEnable; }
            set { SetProperty(ref _speedByPixelEnable, value); }
        }
        #endregion
    }
      /// <summary>
      /// Same members and JSON names as ScrollEffect, except that Speed is a float, so a speed such
      /// as 12.5 keeps its fraction here.
      /// </summary>
      [Serializable]
    public class CopyOfScrollEffect : ViewModelBase
    {      
        #region 字段          
        private MoveType moveType;
        private float speed = 60;
        private bool _isHeadTail;
        private string _headTailSpacing = "10";
        private bool _speedByPixelEnable;
        [JsonIgnore]
        public Action PropertyChangedAction;        
        #endregion
        public CopyOfScrollEffect()
        {
                       
            PropertyChanged += ScrollEffect_PropertyChanged;
        }
        ~CopyOfScrollEffect()
        {
            PropertyChanged -= ScrollEffect_PropertyChanged;
            if (PropertyChangedAction != null)
                PropertyChangedAction = null;
        }

        /// <summary>
        /// Forwards the same five property names as ScrollEffect's handler.
        /// </summary>
        private void ScrollEffect_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "Speed":
                case "MoveType":
                case "SpeedByPixelEnable":
                case "IsHeadTail":
                case "HeadTailSpacing":
                    if (PropertyChangedAction != null)
                        PropertyChangedAction();
                    break;
            }
        }

        #region 属性
        /// <summary>
        /// 滚动速度
        /// 单位：像素每秒
        /// </summary>
        [JsonProperty("speed")]
        public float Speed
        {
            get { return speed; }
            set { SetProperty(ref speed, value); }
        }

        /// <summary>
        /// 动画类型
        /// </summary>
        [JsonProperty("animation")]
        public MoveType MoveType
        {
            get { return moveType; }
            set { SetProperty(ref moveType, value); }
        }
        /// <summary>
        /// 首尾相连
        /// </summary>
        [JsonProperty("isHeadTail")]
        public Boolean IsHeadTail
        {
            get { return _isHeadTail; }
            set { SetProperty(ref _isHeadTail, value); }
        }
        [JsonProperty("headTailSpacing")]
        /// <summary>
        /// 首尾间距
        /// </summary>
        public String HeadTailSpacing
        {
            get { return _headTailSpacing; }
            set { SetProperty(ref _headTailSpacing, value); }
        }
        /// <summary>
        /// 速率按照像素计算
        /// </summary>
        [JsonProperty("speedByPixelEnable")]
        public Boolean SpeedByPixelEnable
        {
            get { return _speedByPixelEnable; }
            set { SetProperty(ref _speedByPixelEnable, value); }
        }
        #endregion
    }
}
