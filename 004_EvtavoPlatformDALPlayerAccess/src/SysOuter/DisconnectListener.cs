/*
 * Parameterless callback delegate invoked for a disconnect notification.
 */
namespace Evtavo.Platform.DAL.Player.Access.SysOuter
{
    public delegate void DisconnectListener();
}
