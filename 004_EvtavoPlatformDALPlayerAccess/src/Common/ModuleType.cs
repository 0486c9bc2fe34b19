using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Evtavo.Platform.DAL.Player.Access.Common
{
    /// <summary>
    /// 模块类型
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum ModuleType
    {
        /// <summary>
        /// 0:屏幕电源
        /// </summary>
        SCREENPOWER,

        /// <summary>
        /// 1:屏幕亮度
        /// </summary>
        SCREEN_BRIGHTNESS,
        Screen = SCREEN_BRIGHTNESS,
    }
}
