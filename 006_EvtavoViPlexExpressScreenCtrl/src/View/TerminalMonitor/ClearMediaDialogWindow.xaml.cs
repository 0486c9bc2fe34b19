/*
 * A dialog window whose only code-behind work is attaching the main window as its owner.
 */
using System.Windows;

namespace Evtavo.ViPlex.Express.ScreenCtrl.View.TerminalMonitor
{
    /// <summary>
    /// ClearMediaDialogWindow.xaml 的交互逻辑
    /// </summary>
    public partial class ClearMediaDialogWindow : Window
    {
        public ClearMediaDialogWindow()
        {
            InitializeComponent();
            // This is skipped when an owner already exists or this is the main window, which
            // cannot own itself.
            if (this.Owner == null && this != Evtavo.Platform.Global.GlobalVariable.MainWindow)
                this.Owner = Evtavo.Platform.Global.GlobalVariable.MainWindow;
        }
    }
}
