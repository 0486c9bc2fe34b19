/*
 * Unlike the injected dialogs, this view builds its own ResetInfoViewModel, so each window gets a
 * fresh one.
 */
using Evtavo.ViPlex.Express.ScreenManage.ViewModel;

namespace Evtavo.ViPlex.Express.ScreenManage.View
{
    /// <summary>
    /// ResetInfoView.xaml 的交互逻辑
    /// </summary>
    public partial class ResetInfoView
    {
        public ResetInfoView()
        {
            InitializeComponent();
            DataContext = new ResetInfoViewModel();
        }
    }
}
