/*
 * Holds one path string, serialized as a public field under "path".
 */
using System.Runtime.Serialization;

namespace Evtavo.Platform.DAL.Player.Access.SyveTra.RecoverScreen
{
    [DataContract]
    public class TerminalPathInfo
    {
        [DataMember(Name = "path")]
        public string TerminalPath;
    }
}
