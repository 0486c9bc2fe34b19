/*
 * Data-contract description of one page, identified by player, task, layer and page ids that are
 * each 0 until set, together with its display rectangle, background color and a topType string.
 */
using System.Runtime.Serialization;

namespace Evtavo.Public.Net.WebSock.Entity
{
    [DataContract()]
    public class Page
    {
        [DataMember(Name = "playerId")]
        public int playerId = 0;
        [DataMember(Name = "taskId")]
        public int taskId = 0;
        [DataMember(Name = "displayRect")]
        public DisplayRect displayRect;
        [DataMember(Name = "layerId")]
        public int layerId = 0;
        [DataMember(Name = "pageId")]
        public int pageId = 0;
        [DataMember(Name = "backgroundColor")]
        public string backgroundColor;
        [DataMember(Name = "topType")]
        public string topType;
    }
}
