/*
 * Position and size of a display area under the keys x, y, width and height, each kept as a string
 * rather than a number.
 */
using System.Runtime.Serialization;

namespace Evtavo.Public.Net.WebSock.Entity
{
    public class DisplayRect
    {
        [DataMember(Name = "x")]
        public string x;
        [DataMember(Name = "y")]
        public string y;
        [DataMember(Name = "width")]
        public string width;
        [DataMember(Name = "height")]
        public string height;
    }
}
