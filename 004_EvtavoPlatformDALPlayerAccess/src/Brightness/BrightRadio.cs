/*
 * Carries the screen-to-maximum brightness ratio as the single "ratio" member. BrightnessAdjust
 * wraps a float in it to set the ratio and expects it back when reading it.
 */
using System.Runtime.Serialization;

namespace Evtavo.Platform.DAL.Player.Access.Brightness
{
    /// <summary>
    /// 屏幕亮度比包含
    /// </summary>
    [DataContract()]
    public class BrightRadio
    {
        private float _radio;
        /// <summary>
        /// 屏幕使用亮度与屏幕最大亮度的比率
        /// </summary>
        [DataMemberAttribute(Name = "ratio")]
        public float Radio
        { 
            get{return _radio;}
            set{_radio = value;}
        }
        /// <summary>
        /// 屏幕亮度比构造函数
        /// </summary>
        /// <param name="radio">亮度比</param>
        public BrightRadio(float radio)
        {
            // No range check is made, so any float, including a negative one, is stored as given.
            this.Radio = radio;
        }
    }
}
