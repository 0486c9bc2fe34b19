/*
 * Loads the dialog's XAML, then makes the ChangePWAndAPViewModel that the caller creates and fills
 * in its DataContext.
 */
using Evtavo.ViPlex.Express.ScreenManage.ViewModel;

namespace Evtavo.ViPlex.Express.ScreenManage.View
{
    /// <summary>
    /// ChangePWAndAPView.xaml 的交互逻辑
    /// </summary>
    public partial class ChangePWAndAPView
    {
        public ChangePWAndAPView(ChangePWAndAPViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
        }
    }
}
