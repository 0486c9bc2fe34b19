/*
 * Small position, size and port-address types serialized by key name and used by the correction
 * payloads. PortInfo pairs a sender index and a port index, and CRectangle and CSize hold integer
 * geometry.
 */
using System.Runtime.Serialization;

namespace Evtavo.Platform.DAL.Player.Access.SyveTra.CommonData
{
    [DataContractAttribute]
    public class PortInfo
    {
        /// <summary>
        /// Both indices are bytes, so each is limited to 0 through 255.
        /// </summary>
        [DataMemberAttribute(Name = "senderIndex")]
        public byte SenderIndex { get; set; }

        [DataMemberAttribute(Name = "portIndex")]
        public byte PortIndex { get; set; }
    }

    [DataContractAttribute]
    public class CRectangle
    {
        [DataMemberAttribute(Name = "x")]
        public int X { get; set; }

        [DataMemberAttribute(Name = "y")]
        public int Y { get; set; }

        [DataMemberAttribute(Name = "width")]
        public int Width { get; set; }

        [DataMemberAttribute(Name = "height")]
        public int Height { get; set; }
    }

    [DataContractAttribute]
    public class CSize
    {
        [DataMemberAttribute(Name = "width")]
        public int Width { get; set; }

        [DataMemberAttribute(Name = "height")]
        public int Height { get; set; }
    }
}
