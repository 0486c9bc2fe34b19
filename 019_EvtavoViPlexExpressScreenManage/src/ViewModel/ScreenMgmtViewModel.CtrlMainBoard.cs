using Evtavo.Platform.Global;
using Evtavo.ViPlex.Express.ScreenCtrl.View;

namespace Evtavo.ViPlex.Express.ScreenManage.ViewModel
{
    public partial class ScreenMgmtViewModel
    {
        /// <summary>
        /// One control window at a time: an open one (it registers itself as
        /// GlobalVariable.ctrlWindow) comes forward, else a new one opens; it picks its terminals
        /// in its own list.
        /// </summary>
        partial void OpenCtrlMainBoard()
        {
            if (GlobalVariable.ctrlWindow is CtrlMainBoard board && board.IsLoaded)
            {
                board.Activate();
                return;
            }
            new CtrlMainBoard().Show();
        }
    }
}
