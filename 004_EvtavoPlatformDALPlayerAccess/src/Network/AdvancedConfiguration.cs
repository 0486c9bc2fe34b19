/*
 * Holds the advanced mobile-network settings as a serializable contract: a network type that
 * starts at Auto and an APN object that starts as an empty, memberless instance.
 */
using System.Runtime.Serialization;

namespace Evtavo.Platform.DAL.Player.Access.Network
{
    /// <summary>
    /// 高级配置
    /// </summary>
    [DataContract]
    public class AdvancedConfiguration
    {
        MobileNetworkType _networkType = MobileNetworkType.Auto;
        APN _apn = new APN();

        [DataMember(Name = "networkType")]
        public MobileNetworkType NetworkType { get { return _networkType; }  set { _networkType = value; } }
        [DataMember(Name = "APN")]
        public APN Apn { get { return _apn; } set { _apn = value; } }
    }

    public class APN
    {
    }
}
