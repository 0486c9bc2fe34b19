/*
 * Loads the dialog's XAML and binds it to the caller's view model, whose port status may still be
 * loading in the background.
 */
using Evtavo.ViPlex.Express.ScreenManage.ViewModel;

namespace Evtavo.ViPlex.Express.ScreenManage.View
{
    /// <summary>
    /// DebuggingPortSwitchView.xaml 的交互逻辑
    /// </summary>
    public partial class DebuggingPortSwitchView
    {
        public DebuggingPortSwitchView(DebuggingPortSwitchViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
        }
    }
}
