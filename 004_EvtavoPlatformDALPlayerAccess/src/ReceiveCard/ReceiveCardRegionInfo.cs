/*
 * Two parallel contracts for the receive-card region list. Both sit under the key
 * "receiveCardRegionInfo" and hold port and connection indexes. They differ only in the index key,
 * "connectIndex" versus "connectedIndex". Both lists start empty.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Evtavo.Platform.DAL.Player.Access.ReceiveCard
{
    [DataContract()]
    public class ReceiveCardRegionInfo
    {
        [DataMember(Name = "receiveCardRegionInfo")]
        public List<ReceiveCardRegionModel> ReceiveCardRegion { get; set; } = new List<ReceiveCardRegionModel>();

    }

    [DataContract()]
    public class ReceiveCardRegionModel
    {
        [DataMember(Name = "portIndex")]
        public int PortIndex { get; set; }

        [DataMember(Name = "connectIndex")]
        public int ConnectIndex { get; set; }
    }


    [DataContract()]
    public class ReceiveCardRegionInfo1
    {
        [DataMember(Name = "receiveCardRegionInfo")]
        public List<ReceiveCardRegionModel1> ReceiveCardRegion { get; set; } = new List<ReceiveCardRegionModel1>();

    }

    [DataContract()]
    public class ReceiveCardRegionModel1
    {
        [DataMember(Name = "portIndex")]
        public int PortIndex { get; set; }

        /// <summary>
        /// This key is the only thing that separates the "1" types from the first pair. Use the
        /// type whose key matches the message being read.
        /// </summary>
        [DataMember(Name = "connectedIndex")]
        public int ConnectedIndex { get; set; }
    }
}
