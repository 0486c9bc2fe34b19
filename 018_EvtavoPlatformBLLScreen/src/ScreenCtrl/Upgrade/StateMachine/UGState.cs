/*
 * Abstract base for the upgrade states: each subclass must supply Run and Stop for a
 * ScreenProtoForUpgradeModel.
 */
namespace Evtavo.Platform.BLL.Screen.ScreenCtrl.Upgrade.StateMachine
{
    public abstract class UGState
    {
        public abstract void Run(ScreenProtoForUpgradeModel model);

        public abstract void Stop(ScreenProtoForUpgradeModel model);
    }
}
