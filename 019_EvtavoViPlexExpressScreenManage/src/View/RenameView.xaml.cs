/*
 * Loads the dialog's XAML and binds it to the RenameViewModel that the caller builds for the
 * terminal to rename.
 */
using Evtavo.ViPlex.Express.ScreenManage.ViewModel;

namespace Evtavo.ViPlex.Express.ScreenManage.View
{
    /// <summary>
    /// RenameView.xaml 的交互逻辑
    /// </summary>
    public partial class RenameView
    {
        public RenameView(RenameViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
        }
    }
}
