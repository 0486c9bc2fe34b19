using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Evtavo.Platform.DAL.Player.Access.Network
{
    /// <summary>
    /// 移动网络类型
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum MobileNetworkType
    {
        /// <summary>
        /// 自动模式，支持下面四种网络类型自动变化
        /// </summary>
        Auto,
        /// <summary>
        /// 移动2G
        /// </summary>
        CM2G,
        /// <summary>
        /// 移动4G
        /// </summary>
        CM4G,
        /// <summary>
        /// 联通2G
        /// </summary>
        CU2G,
        /// <summary>
        /// 联通4G
        /// </summary>
        CU4G
    }
}
