/*
 * JSON carrier for a video path under the "path" key.
 */
using System.Runtime.Serialization;

namespace Evtavo.Public.Net.WebSock.Entity.Proto
{
    [DataContract()]
    public class VideoPath
    {
        [DataMember(Name = "path")]
        public string Path;
    }
}
