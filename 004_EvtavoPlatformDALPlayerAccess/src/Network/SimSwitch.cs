/*
 * Data contract carrying the SIM mode as an integer, serialized under "simMode".
 */
using Evtavo.Platform.ViewModel;

using System.Runtime.Serialization;

namespace Evtavo.Platform.DAL.Player.Access.Network
{
    [DataContractAttribute]
    public class SimSwitch
    {
        [DataMemberAttribute(Name = "simMode")]
        public int SimMode { get; set; }
    }
}
