using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Evtavo.Platform.DAL.Player.Access.RF
{
    /// <summary>
    /// RF模式
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum RFModel
    {
        /// <summary>
        /// 接收端
        /// </summary>
        MASTER,

        /// <summary>
        /// 发送端
        /// </summary>
        SLAVE,
        master = MASTER,
        Follow = SLAVE,
    }
}
