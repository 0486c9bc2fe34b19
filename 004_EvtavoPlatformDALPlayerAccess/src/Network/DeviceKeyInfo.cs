/*
 * Data contract that pairs an integer status with a device key string, under the keys "status" and
 * "deviceKey".
 */
using Evtavo.Platform.ViewModel;

using System.Runtime.Serialization;

namespace Evtavo.Platform.DAL.Player.Access.Network
{
    [DataContractAttribute]
    public class DeviceKeyInfo
    {
        [DataMemberAttribute(Name = "status")]
        public int Status { get; set; }

        [DataMemberAttribute(Name = "deviceKey")]
        public string DeviceKey { get; set; }

    }
}
