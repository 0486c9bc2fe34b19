using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Evtavo.Platform.DAL.Player.Access.PickerReceiver
{
    /// <summary>
    /// 采集行为类型。
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum PickActionType
    {
        /// <summary>
        /// 自动采集。
        /// </summary>
        AUTO,
        /// <summary>
        /// 周期采集。
        /// </summary>
        PERIOD
    }
}
