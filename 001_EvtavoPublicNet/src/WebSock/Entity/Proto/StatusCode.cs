/*
 * List of integer status codes under the "statusCode" key, starting empty rather than null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Evtavo.Public.Net.WebSock.Entity.Proto
{
    [DataContract()]
    public class StatusCode
    {
        [DataMember(Name = "statusCode")]
        public List<int> codeList = new List<int>();
    }
}
