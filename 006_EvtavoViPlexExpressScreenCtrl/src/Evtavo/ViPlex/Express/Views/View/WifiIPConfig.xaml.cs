/*
 * Shows a dialog window that opens owned by the application's main window. Both click handlers
 * here only close it.
 */
using Evtavo.Platform.BLL;
using Evtavo.Platform.Global;
using System.Windows;
using System.Windows.Controls;
using Evtavo.Platform.DAL.Player.Access;
using Evtavo.ViPlex.Express.ScreenCtrl.ModelBLL;
using Evtavo.Platform.BLL.Screen;
using Evtavo.Platform.Helper;

namespace Evtavo.ViPlex.Express.Views.View
{
    /// <summary>
    /// WifiIPConfig.xaml 的交互逻辑
    /// </summary>
    public partial class WifiIPConfig : Window
    {
        public WifiIPConfig()
        {
            this.InitializeComponent();
            // An owned window stays above its owner and closes with it. The owner is read from the
            // global main window at construction.
            this.Owner = GlobalVariable.MainWindow;
        }

        /// <summary>
        /// 取消(关闭窗口)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Has the same effect as Cancel_Click, for a second control.
        /// </summary>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
