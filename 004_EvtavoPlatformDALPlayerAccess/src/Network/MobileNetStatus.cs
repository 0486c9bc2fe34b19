/*
 * Data contract reporting the mobile network state and network type as raw integers, under the
 * keys "mobileNetState" and "netType".
 */
using System.Runtime.Serialization;

namespace Evtavo.Platform.DAL.Player.Access.Network
{
    [DataContractAttribute]
    public class MobileNetStatus
    {
        [DataMemberAttribute(Name = "mobileNetState")]
        public int State { get; set; }

        [DataMemberAttribute(Name = "netType")]
        public int NetType { get; set; }
    }
}
