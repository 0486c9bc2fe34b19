using Evtavo.Platform.DAL.Player.Access.Common;

namespace Evtavo.Platform.DAL.Player.Access.Brightness
{
    /// <summary>
    /// Payload for both SetModel and GetModel. It pairs the data source with the selected automatic
    /// brightness mode.
    /// </summary>
    public class BrightnessModel
    {
        /// <summary>
        /// 指定自动亮度调节数据来源
        /// </summary>
        public Source Source { get; set; }
        /// <summary>
        /// 自动亮度调节模式
        /// </summary>
        public Common.Models Model { get; set; }

        /// <summary>
        /// The mode under the name callers use; it is Model (same members).
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public BrightnessAdjustModel BrightnessAdjustModel
        {
            get { return (BrightnessAdjustModel)Model; }
            set { Model = (Common.Models)value; }
        }

        public ModuleType ModuleType { get; set; }
    }
}
