using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Evtavo.Platform.DAL.Player.Access.PickerReceiver
{
    /// <summary>
    /// 采集类型
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum PickerType
    {
        /// <summary>
        /// CPU使用率
        /// </summary>
        CPU_USAGE,
        /// <summary>
        /// CPU温度
        /// </summary>
        CPU_TERMPATURE,
        /// <summary>
        /// 内存使用率
        /// </summary>
        MEMORY_USAGE,
        /// <summary>
        /// WIFI状态变化
        /// </summary>
        WIFI_STATE_CHANGED
    }
}
