/*
 * Nested contracts for a display layout reply: PlayconfigInfo holds Displayconfig, which holds
 * Layout. Width and height arrive as strings. The nested references stay null until they are set.
 */
using System.Runtime.Serialization;

namespace Evtavo.Platform.DAL.Player.Access.ReceiveCard
{
    [DataContract()]
    public class PlayconfigInfo
    {
        [DataMember(Name = "displayConfiguration")]
        public Displayconfig displayconfig { get; set; }
    }

    [DataContract()]
    public class Displayconfig
    {
        [DataMember(Name = "layout")]
        public Layout layout { get; set; }

    }

    [DataContract()]
    public class Layout
    {
        [DataMember(Name = "width")]
        public string Windth { get; set; }
        
        [DataMember(Name = "height")]
        public string Heitht { get; set; }
    }

}
