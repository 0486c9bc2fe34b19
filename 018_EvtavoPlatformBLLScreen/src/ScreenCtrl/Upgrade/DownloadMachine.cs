/*
 * Declares an internal class DownloadMachine in the upgrade namespace with no members.
 */
namespace Evtavo.Platform.BLL.Screen.ScreenCtrl.Upgrade
{
    class DownloadMachine
    {
    }
}
