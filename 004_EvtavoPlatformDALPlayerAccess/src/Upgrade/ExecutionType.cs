using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Evtavo.Platform.DAL.Player.Access.Upgrade
{
    /// <summary>
    /// 升级执行类型
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum ExecutionType
    {
        /// <summary>
        /// 立即执行
        /// </summary>
        IMMEDIATELY,
        /// <summary>
        /// 按条件执行
        /// </summary>
        BY_CONDITIONS
    }
}
