/*
 * JSON carrier for a task id under the "taskId" key.
 */
using System.Runtime.Serialization;

namespace Evtavo.Public.Net.WebSock.Entity.Proto
{
    [DataContract()]
    public class TaskData
    {
        [DataMember(Name = "taskId")]
        public int TaskID;
    }
}
