using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Evtavo.Platform.DAL.Player.Access.Time.Parameter
{
    /// <summary>
    /// 模式
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum ModeType
    {
        /// <summary>
        /// 主
        /// </summary>
        MASTER,
        /// <summary>
        /// 从
        /// </summary>
        SLAVE,
    }
}
