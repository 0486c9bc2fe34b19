/*
 * Serializable display settings whose JSON keys come from the DataMember names; the rectangle is
 * read from the "layout" key.
 */
using System.Runtime.Serialization;

namespace Evtavo.Public.Net.WebSock.Entity
{
    [DataContract()]
    public class DisplayAttribute
    {
        [DataMember(Name = "layout")]
        public DisplayRect displayRect;
        [DataMember(Name = "isFullScreen")]
        public bool IsFullScreen;
        [DataMember(Name = "topType")]
        public string TopType;
    }
}
