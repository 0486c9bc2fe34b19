/*
 * Only displayConfiguration is serialized, because playerId has no DataMember and the data
 * contract serializer skips it.
 */
using System.Runtime.Serialization;

namespace Evtavo.Public.Net.WebSock.Entity
{
    [DataContract()]
    public class Player : AbstractMedia
    {
        public int playerId;
        [DataMember(Name = "displayConfiguration")]
        public DisplayAttribute displayAttribute;
    }
}
