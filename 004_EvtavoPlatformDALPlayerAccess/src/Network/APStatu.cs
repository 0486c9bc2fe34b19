/*
 * Single flag telling whether the AP is open, with no serialization attributes.
 */
namespace Evtavo.Platform.DAL.Player.Access.Network
{
    public class APStatu
    {
        public bool IsAPOpen { get; set; }
    }
}
