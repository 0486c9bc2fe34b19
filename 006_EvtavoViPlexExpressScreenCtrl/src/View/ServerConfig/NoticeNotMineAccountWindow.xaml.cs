/*
 * Code-behind for a notice window that sets the main window as its owner and closes itself when
 * its apply handler runs.
 */
using Evtavo.Platform.Global;
using Evtavo.Platform.Log;
using System.Windows;
using System.Windows.Controls;

namespace Evtavo.ViPlex.Express.ScreenCtrl.View.ServerConfig
{
    /// <summary>
    /// NoticeNotMineAccountWindow.xaml 的交互逻辑
    /// </summary>
    public partial class NoticeNotMineAccountWindow : Window
    {
        public NoticeNotMineAccountWindow()
        {
            InitializeComponent();
            // An owned window stays above the main window and is minimized with it.
            this.Owner = GlobalVariable.MainWindow;
        }

        private void Apply_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
