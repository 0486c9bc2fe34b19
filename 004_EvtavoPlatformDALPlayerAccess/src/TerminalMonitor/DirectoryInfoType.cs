/*
 * Two-value enum; LOCAL is 0, so an unset field reads LOCAL.
 */
namespace Evtavo.Platform.DAL.Player.Access.TerminalMonitor
{
    public enum DirectoryInfoType
    {
        LOCAL,
        EXTERNAL,
     }
}
