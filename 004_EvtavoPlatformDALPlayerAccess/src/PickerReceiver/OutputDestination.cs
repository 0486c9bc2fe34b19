using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Evtavo.Platform.DAL.Player.Access.PickerReceiver
{
    /// <summary>
    /// 表示输出结果的目的地 
    /// 同样的采集机制，可以输出结果到不同的存储。
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum OutputDestination
    {
        /// <summary>
        /// 强求socket网络
        /// </summary>
        TCP_NET_WORK, 
        /// <summary>
        /// 文件
        /// </summary>
        FILE,
        /// <summary>
        /// 控制台打印
        /// </summary>
        CONSOLE
    }
}
