/*
 * Payload contract holding background and foreground color info, a show mode, an array of lit
 * points and a single flash-point value, each serialized under its DataMember key.
 */
using System.Runtime.Serialization;

namespace Evtavo.Platform.DAL.Player.Access.SyveTra.HitScreen
{
    [DataContract]
    public class HitScreenInfo
    {
        [DataMember(Name = "backInfo")]
        public ShowColorInfo BackInfo  { get; set; }

        [DataMember(Name = "foreInfo")]
        public ShowColorInfo ForeInfo  { get; set; }

        [DataMember(Name = "showModel")]
        public int SHowModel  { get; set; }

        [DataMember(Name = "litPoints")]
        public PointInfo[] LitPoints  { get; set; }

        [DataMember(Name = "flashPoints")]
        public PointInfo FlashPoints  { get; set; }
    }
}
