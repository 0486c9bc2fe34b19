/*
 * Hosts the terminal control window and guards its closing while an UpgradeView is displayed. If
 * no upgrades are counted as running, closing goes ahead with cleanup. Cleanup reloads the
 * auto-connect globals from the config file, turns off local upgrade on every stored screen, and
 * cancels the view model's listed downloads. If upgrades are running, a modal dialog asks first,
 * and its reply decides whether the close is cancelled. The constructor publishes this window
 * globally and makes the main window its owner.
 */
using Evtavo.Platform.BLL;
using Evtavo.Platform.BLL.Screen;
using Evtavo.Platform.Global;
using Evtavo.Platform.Helper;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Evtavo.ViPlex.Express.ScreenCtrl.View.Upgrade;
using Evtavo.ViPlex.Express.ScreenCtrl.ViewModel.Upgrade;
using Evtavo.ViPlex.Express.Views.View;
using Evtavo.ViPlex.Express.Views.ViewModel;

namespace Evtavo.ViPlex.Express.ScreenCtrl.View {
    /// <summary>
    /// CtrlMainBoard.xaml 的交互逻辑
    /// </summary>
    public partial class CtrlMainBoard : System.Windows.Window {
        public CtrlMainBoard()
        {
            InitializeComponent();
            // Publishes this instance through GlobalVariable.ctrlWindow so that other code can
            // reach the open window.
            GlobalVariable.ctrlWindow = this;
            WindowHelper.RepairWindowBehavior(this);
            this.Owner = GlobalVariable.MainWindow;
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
            // Closing is intercepted only for upgrade content. Any other content closes without
            // this cleanup.
            if(this.DisplayControl.Content is UpgradeView) {
                UpgradeView view = this.DisplayControl.Content as UpgradeView;
                UpgradeViewModel viewModel = (UpgradeViewModel)view.DataContext;
                if(viewModel._upgradingCount == 0) {
                    e.Cancel = false;
                    ClosePostUpgradeProcessing(viewModel);
                } else {
                    DialogWindow window = new DialogWindow();
                    DialogBoxViewModel dialogBoxViewModel = (DialogBoxViewModel)window.DataContext;
                    window.Owner = this;
                    dialogBoxViewModel.Content = ResourceDictionaryManager.GetResource("UG_CloseWindow_New", null);
                    // A reply of "-1" or "0" keeps the window open, and "1" closes it and runs
                    // cleanup. Any other reply leaves e.Cancel unchanged. e.Cancel only counts if
                    // it is set before this handler returns.
                    dialogBoxViewModel.Callback = (string res) => {
                        if(res == "-1" || res == "0") {
                            e.Cancel = true;
                        } else if(res == "1") {
                            e.Cancel = false;
                            ClosePostUpgradeProcessing(viewModel);
                        }
                    };
                    window.ShowDialog();
                }
            }
        }

        /// <summary>
        /// 关闭界面后，做一些处理
        /// </summary>
        /// <param name="viewModel"></param>
        private void ClosePostUpgradeProcessing(UpgradeViewModel viewModel) {
            // 重新初始化参数
            GlobalVariable.IsAutoConnectOpen = Convert.ToBoolean(ConfigFileManager.GetValueByKey("AutoConnectEnabled", 0));
            GlobalVariable.AutoConnectTime = ConfigFileManager.GetValueByKey("AutoConnectTimeSpan", 0);

            // 停止所有屏幕的本地升级
            foreach (var screen in ScreenProtoStore.GetInstance().Screenlist) {
                // Covers every screen in the shared store, not only the screens this view was
                // upgrading.
                screen.CanUGLocal = false;
                screen.RemoveUGSuccessEventHandler();
            }

            // 尝试取消正在进行的下载任务
            foreach (var item in viewModel._downLoadScreenList) {
                // Each download is cancelled by its package URL, so two entries with the same
                // PkgUrl request the same cancellation twice.
                viewModel._downloadBLL.Cancel(item.Screen.PkgUrl);
            }
        }

    }
}
