/*
 * Wraps one integer AP power value, set by the constructor and serialized as "value".
 */
using System.Runtime.Serialization;

namespace Evtavo.Platform.DAL.Player.Access.Network
{
    public class ApPowerInfo
    {
        public ApPowerInfo(int apPower)
        {
            value = apPower;
        }

        [DataMemberAttribute(Name = "value")]
        public int value { get; set; }

    }

}
