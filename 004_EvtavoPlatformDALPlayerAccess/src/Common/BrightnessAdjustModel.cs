using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Evtavo.Platform.DAL.Player.Access.Common
{
    /// <summary>
    /// 屏幕亮度调节模式(自动或者手动)
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum BrightnessAdjustModel
    {
        /// <summary>
        /// 0:手动调节
        /// </summary>
        MANUALLY,

        /// <summary>
        /// 1:自动调节
        /// </summary>
        AUTO,
    }
}
