/*
 * Runs one package download window. StartDownload creates a DownLoadBLL, shows the version, and
 * passes in a progress handler and a completion callback. The handler reads each DownloadInfo's
 * Message: "Cancel" closes the window, "Failed" switches to the retry layout, and anything else
 * updates the bar. DownloadComplete acts only once; it closes this window and opens UGRebootView
 * with the local package path. The isTrueClose flag separates closes started by this code, which
 * skip the prompt, from user closes that Window_Closing must confirm.
 */
using System;
using System.Windows;
using Evtavo.Platform.Global;
using Evtavo.ViPlex.Express.ViewModel;
using Evtavo.Platform.PCInfo;
using System.ComponentModel;
using Newtonsoft.Json;
using Evtavo.Platform.Model.JsonModel.OnlineUG;
using Evtavo.Platform.HTTP;
using Evtavo.Platform.BLL.OnlineUG;
using Forms = System.Windows.Forms;

namespace Evtavo.ViPlex.Express.View
{
    /// <summary>
    /// DownloadView.xaml 的交互逻辑
    /// </summary>
    public partial class DownloadView : Window
    {
        public DownloadView()
        {
            InitializeComponent();
        }

        private DownLoadBLL _downloadBLL;
        public ProductInfo OnlineInfo { get; set; }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            StartDownload();
        }

        private void StartDownload()
        {
            OnNormal();
            DownLoadBLL bll = new DownLoadBLL();
            this._downloadBLL = bll;
            try
            {
                // OnlineInfo has to be assigned before the window loads, as
                // DownloadViewManager.Start does; any exception here is rethrown to the caller.
                txt_version.Text = " V" + OnlineInfo.productVersion;
                bll.StartDownLoad(OnlineInfo.downloadAddress, (sender1, ex) =>
                {
                    var info = ex.UserState as Evtavo.Platform.HTTP.DownloadInfo;
                    if (info != null)
                    {
                        // WPF controls may only be touched on their dispatcher thread, so the
                        // handler queues its UI work there rather than updating controls directly.
                        App.Current.Dispatcher.InvokeAsync(() =>
                        {
                            if (info.Message == "Cancel")
                            {
                                // End drops the manager's reference before closing, so a later
                                // Start opens a new window instead of activating this closed one.
                                DownloadViewManager.GetInstance().End();
                                this.Close();
                            }
                            else if (info.Message == "Failed")
                            {
                                OnFaild();
                            }
                            else
                            {
                                // For example, Persent 42 sets the bar to 42 and the text to " ,
                                // 42%".
                                processBar.Value = info.Persent;
                                this.txt_process.Text = " ,  " + processBar.Value.ToString() + "%";
                                // Reaching 100 here calls DownloadComplete, and the completion
                                // callback passed below calls it too; only the first call acts.
                                if (processBar.Value == 100)
                                {
                                    DownloadComplete();
                                }
                            }
                        });
                    }
                }, () => { DownloadComplete(); });
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Set on the first completion and never cleared for this window, so a repeated call to
        /// DownloadComplete returns at once.
        /// </summary>
        private bool isCompleted = false;

        private void DownloadComplete()
        {
            if (this.isCompleted)
            {
                return;
            }
            this.isCompleted = true;
            UGRebootView info = new UGRebootView();
            info.PkgPath = Forms.Application.StartupPath + @"\ug\" + OnlineInfo.downloadAddress.Substring(OnlineInfo.downloadAddress.LastIndexOf("/") + 1);

            // Marks this as a self-close, so Window_Closing skips the confirmation prompt and only
            // reactivates the owner.
            this.isTrueClose = true;
            DownloadViewManager.GetInstance().End();
            this.Close();
            info.ShowDialog();
        }

        private bool isTrueClose = false;

        /// <summary>
        /// 取消下载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_download_Click(object sender, RoutedEventArgs e)
        {
            // A disabled bar is the failed state set by OnFaild, where nothing is downloading, so
            // the window closes without asking; Close raises Closing synchronously, so the flag
            // can be reset right after.
            if (!processBar.IsEnabled)
            {
                this.isTrueClose = true;
                DownloadViewManager.GetInstance().End();
                this.Close();
                this.isTrueClose = false;
                return;
            }
            // Raised before the prompt so the Close in the callback does not trigger
            // Window_Closing's second prompt; it is lowered again whatever the answer.
            this.isTrueClose = true;
            var dialogWindow = new Evtavo.ViPlex.Express.Views.View.DialogWindow() { Owner = this };
            var viewmodel = (Evtavo.ViPlex.Express.Views.ViewModel.DialogBoxViewModel)dialogWindow.DataContext;
            viewmodel.Content = ResourceDictionaryManager.GetResource("Confirm_CancelUpdate");
            viewmodel.Callback = res =>
            {
                // "1" is the confirming answer; errors from Cancel are swallowed so the window
                // still closes in finally.
                if (res == "1")
                {
                    try
                    {
                        if (this._downloadBLL != null)
                        {
                            this._downloadBLL.Cancel(this.OnlineInfo.downloadAddress);
                        }
                    }
                    catch (Exception ex)
                    {
                    }
                    finally
                    {
                        DownloadViewManager.GetInstance().End();
                        this.Close();
                    }
                }
                this.isTrueClose = false;
            };

            dialogWindow.Owner = GlobalVariable.MainWindow;
            dialogWindow.ShowDialog();
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // A close this code did not start, such as the title-bar button, must be confirmed.
            // The answer has to arrive while ShowDialog blocks, because WPF reads e.Cancel only
            // after this handler returns; any answer other than "1" keeps the window open.
            if (!this.isTrueClose)
            {
                var dialogWindow = new Evtavo.ViPlex.Express.Views.View.DialogWindow() { Owner = this };
                var viewmodel = (Evtavo.ViPlex.Express.Views.ViewModel.DialogBoxViewModel)dialogWindow.DataContext;
                viewmodel.Content = ResourceDictionaryManager.GetResource("Confirm_CancelUpdate");
                viewmodel.Callback = res =>
                {
                    if (res == "1")
                    {
                        try
                        {
                            if (this._downloadBLL != null)
                            {
                                this._downloadBLL.Cancel(this.OnlineInfo.downloadAddress);
                            }
                        }
                        catch (Exception ex)
                        {
                        }
                        finally
                        {
                            this.Owner?.Activate();
                        }
                    }
                    else
                    {
                        e.Cancel = true;
                    }
                };

                dialogWindow.Owner = GlobalVariable.MainWindow;
                dialogWindow.ShowDialog();
            }
            else
            {
                this.Owner?.Activate();
            }
        }

        private void Btn_retry_Click(object sender, RoutedEventArgs e)
        {
            StartDownload();
        }

        /// <summary>
        /// processBar.IsEnabled doubles as the failure flag that btn_download_Click reads.
        /// </summary>
        private void OnFaild()
        {
            btn_retry.Visibility = Visibility.Visible;
            processBar.IsEnabled = false;
            txt_dl.Visibility = Visibility.Collapsed;
            txt_dlFaild.Visibility = Visibility.Visible;
        }

        private void OnNormal()
        {
            btn_retry.Visibility = Visibility.Hidden;
            processBar.IsEnabled = true;
            txt_dlFaild.Visibility = Visibility.Collapsed;
            txt_dl.Visibility = Visibility.Visible;
        }
    }
}
