/*
 * Describes the device's Wi-Fi hotspot as a serializable contract: a caller-settable SSID prefix
 * and password, and a suffix that code outside the class can only read.
 */
using System.Runtime.Serialization;

namespace Evtavo.Platform.DAL.Player.Access.Network
{
    /// <summary>
    /// WIFI热点信息
    /// </summary>
    [DataContract]
    public class WifiApDescription
    {
        /// <summary>
        /// SSID前缀（用户手动设置）
        /// </summary>
        [DataMember(Name = "aliasName")]
        public string AliasName { get; set; }

        /// <summary>
        /// SSID后缀（设备MAC后6位）
        /// </summary>
        [DataMember(Name = "suffix")]
        public string Suffix { get; private set; }

        /// <summary>
        /// 热点密码
        /// </summary>
        [DataMember(Name = "password")]
        public string Password { get; set; }

        /// <summary>
        /// Leaves Suffix null; only code inside the class or the serializer can set it, so its
        /// value comes from a reply.
        /// </summary>
        public WifiApDescription(string ssidPrefix,string password)
        {
            AliasName = ssidPrefix;
            Password = password;
        }

        /// <summary>
        /// Leaves all three fields null.
        /// </summary>
        public WifiApDescription()
        {

        }
    }
}
