/*
 * QueryTerminalState derives from UGState and gives both Run and Stop empty bodies that ignore the
 * model passed.
 */
namespace Evtavo.Platform.BLL.Screen.ScreenCtrl.Upgrade.StateMachine
{
    public class QueryTerminalState : UGState
    {
        public override void Run(ScreenProtoForUpgradeModel model)
        {
        }

        public override void Stop(ScreenProtoForUpgradeModel model)
        {
        }
    }
}
