/*
 * Loads the dialog's XAML, then binds it to the ChangePasswordViewModel the caller built for one
 * terminal.
 */
using Evtavo.ViPlex.Express.ScreenManage.ViewModel;

namespace Evtavo.ViPlex.Express.ScreenManage.View
{
    /// <summary>
    /// ChangePasswordView.xaml 的交互逻辑
    /// </summary>
    public partial class ChangePasswordView
    {
        public ChangePasswordView(ChangePasswordViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
        }
    }
}
