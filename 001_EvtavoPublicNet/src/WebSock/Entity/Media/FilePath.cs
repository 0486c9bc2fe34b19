/*
 * JSON carrier for a single file path under the "path" key.
 */
using System.Runtime.Serialization;

namespace Evtavo.Public.Net.WebSock.Entity.Media
{
    [DataContract()]
    public class FilePath
    {
        [DataMember(Name = "path")]
        public string path;
    }
}
