/*
 * Wraps a single float under the key value for a terminal monitoring parameter.
 */
using System.Runtime.Serialization;

namespace Evtavo.Platform.DAL.Player.Access.TerminalMonitor
{
    [DataContract]
    public class TerminalMonitorParam
    {
        [DataMember(Name = "value")]
        public float Value
        {
            get;
            set;
        }
    }
}
