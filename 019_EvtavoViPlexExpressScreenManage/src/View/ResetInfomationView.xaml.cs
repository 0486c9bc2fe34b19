/*
 * Loads its XAML and creates a new ResetInfomationViewModel of its own as the DataContext; callers
 * pass nothing in.
 */
using Evtavo.ViPlex.Express.ScreenManage.ViewModel;

namespace Evtavo.ViPlex.Express.ScreenManage.View
{
    /// <summary>
    /// ResetInfomationView.xaml 的交互逻辑
    /// </summary>
    public partial class ResetInfomationView
    {
        public ResetInfomationView()
        {
            InitializeComponent();
            DataContext = new ResetInfomationViewModel();
        }
    }
}
