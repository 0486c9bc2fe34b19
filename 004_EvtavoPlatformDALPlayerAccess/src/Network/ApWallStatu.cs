/*
 * Single flag telling whether the AP wall is open, with no serialization attributes.
 */
namespace Evtavo.Platform.DAL.Player.Access.Network
{
    public class ApWallStatu
    {
        public bool IsApWallOpen { get; set; }
    }
}
