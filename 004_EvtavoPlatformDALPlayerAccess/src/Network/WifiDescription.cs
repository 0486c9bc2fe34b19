/*
 * Describes one scanned Wi-Fi access point: name, hardware address, signal level, security type
 * and state.
 */
using System.Runtime.Serialization;

namespace Evtavo.Platform.DAL.Player.Access.Network
{
    /// <summary>
    /// 扫描结果
    /// </summary>
    [DataContract]
    public class WifiDescription
    {
        /// <summary>
        /// 接入点名称
        /// </summary>
        [DataMember(Name = "ssid")]
        public string SSID { get; set; }

        /// <summary>
        /// 接入点MAC地址
        /// </summary>
        [DataMember(Name = "bssid")]
        public string BSSID { get; set; }
        /// <summary>
        /// Level carries no DataMember attribute, so under the DataContract opt-in rules it is
        /// neither written nor read.
        /// </summary>
        public int Level { get; set; }

        /// <summary>
        /// 加密类型
        /// </summary>
        [DataMember(Name = "security")]
        public string Security { get; set; }

        [DataMember(Name = "state")]
        public AccessPointState State { get; set; }
    }
}
