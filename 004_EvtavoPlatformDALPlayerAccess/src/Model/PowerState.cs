/*
 * Two-value power state stored in a byte, with Off as 0 and On as 1.
 */
namespace Evtavo.Platform.DAL.Player.Access.Model
{
    public enum PowerState : byte
    {
        Off,
        On
    }
}
