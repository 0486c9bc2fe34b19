/*
 * Offers to restart into a downloaded upgrade package named by PkgPath, which the caller sets
 * before showing the window. Rebooting closes the window, then unpacks the package inside a
 * waiting box and runs the extracted executable. The later button only closes the window.
 */
using Evtavo.Platform.BLL.OnlineUG;
using Evtavo.Platform.Global;
using Evtavo.Platform.Language;
using Evtavo.ViPlex.Express.Views.View;
using System.Windows;

namespace Evtavo.ViPlex.Express.View
{
    /// <summary>
    /// UGRebootView.xaml 的交互逻辑
    /// </summary>
    public partial class UGRebootView : Window
    {
        public string PkgPath { get; set; }

        public UGRebootView()
        {
            InitializeComponent();
            this.Owner = Platform.Global.GlobalVariable.MainWindow;
        }

        private void btn_reboot_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
            WaitingBox.Show(() => {
                //获取zip包路径
                SelfUpgradeBLL upgradeBLL = new SelfUpgradeBLL();
                var path = upgradeBLL.UnpackZip(PkgPath);

                //解压失败
                if (path == "")
                {
                    // An empty path means unpacking failed. The package and its .temp.info
                    // companion file are deleted, and the error message is shown through the
                    // application dispatcher.
                    FileManager.DeleteFile(PkgPath);
                    FileManager.DeleteFile(PkgPath + ".temp.info");

                    //重启失败提示
                    System.Windows.Application.Current.Dispatcher.Invoke(() =>
                    {
                        WaitingBox.ShowResource("UC_Reastart_RebootingError", false, 5, 5);
                    });
                    return;
                }

                upgradeBLL.RunExeByPro(path);
            }, ResourceDictionaryManager.GetResource("Rebooting"), timeOut: 10000,canAbsoluteExit:true);
           
        }

        private void btn_rebotLater_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
