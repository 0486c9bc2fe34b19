/*
 * Body for SetSolidColor: a color value, a grayscale level, and an auto flag with its speed, each
 * serialized under its DataMember key.
 */
using System.Runtime.Serialization;

namespace Evtavo.Platform.DAL.Player.Access.SyveTra.TestScreen
{
    [DataContract]
    public class SolidColorInfo
    {
        [DataMember(Name = "color")]
        public int Color { get; set; }

        [DataMember(Name = "grayscale")]
        public int GrayScale { get; set; }

        [DataMember(Name = "auto")]
        public bool Auto { get; set; }

        [DataMember(Name = "autoSpeed")]
        public int AutoSpeed { get; set; }
    }
}
