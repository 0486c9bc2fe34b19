/*
 * Holds the blink setting of rich text, a switch and a speed saved under "enable" and "speed",
 * each stored through the base class's SetProperty.
 */
using Evtavo.Platform.ViewModel;
using Newtonsoft.Json;

namespace Evtavo.Platform.Model.JsonModel.RichText
{
    /// <summary>
    /// 闪烁属性
    /// </summary>
    public class TwinkleAttributes : ViewModelBase
    {
        private bool _enable;
        [JsonProperty("enable")]
        public bool Enable
        {
            get { return _enable; }
            set { SetProperty(ref _enable, value); }
        }

        /// <summary>
        /// Any int is accepted, because no range is checked here.
        /// </summary>
        private int _speed;
        /// <summary>
        /// 闪烁速度
        /// </summary>
        [JsonProperty("speed")]
        public int Speed
        {
            get { return _speed; }
            set { SetProperty(ref _speed, value); }
        }
    }
}
