/*
 * Body for SetWindow: a rectangle given by X, Y, Width and Height plus a Show flag, each
 * serialized under its lower-case DataMember key.
 */
using System.Runtime.Serialization;

namespace Evtavo.Platform.DAL.Player.Access.SyveTra.TestScreen
{
    [DataContract]
    public class WindowSettingInfo
    {
        [DataMember(Name = "x")]
        public int X { get; set; }

        [DataMember(Name = "y")]
        public int Y { get; set; }

        [DataMember(Name = "width")]
        public int Width { get; set; }

        [DataMember(Name = "height")]
        public int Height { get; set; }

        [DataMember(Name = "show")]
        public bool Show { get; set; }
    }
}
