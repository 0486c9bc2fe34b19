/*
 * Loads this window's XAML and sets the main window as its owner, keeping it above that window and
 * closing alongside it.
 */
using System.Windows;
using System.Windows.Controls;
using Evtavo.ViPlex.Express.PlayList.ViewModel;
using Evtavo.Platform.Global;

namespace Evtavo.ViPlex.Express.PlayList.View
{
    /// <summary>
    /// ScheduleApplyWindow.xaml 的交互逻辑
    /// </summary>
    public partial class ScheduleApplyWindow : Window
    {
        public ScheduleApplyWindow()
        {
            InitializeComponent();
            this.Owner = GlobalVariable.MainWindow;
        }
    }
}
