/*
 * Shows a modal message window whose text and link come from resources and closes it after about
 * five seconds unless it is closed first. showSource positions the window relative to the control
 * window when one exists and otherwise centers it on the main window. It then queues a countdown
 * loop on the dispatcher before calling ShowDialog, and wb_Closing clears IsWait to end that loop
 * early. The link opens a cloud address chosen by the current language, and Alt+F4 is swallowed
 * through the shared AltDown flag.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Evtavo.ViPlex.Express.Views.ViewModel;

namespace Evtavo.ViPlex.Express.Views.View
{
    /// <summary>
    /// Interaction logic for WaitingAndWebBox.xaml
    /// </summary>
    public partial class WaitingAndWebBox
    {
        private bool _isCallBackResult = false;
        public Action<string> CallBackResult { get; set; } = null;
        public WaitingAndWebBox()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Read by the countdown loop in showSource; wb_Closing sets it false so that the loop
        /// stops.
        /// </summary>
        private bool IsWait=true;

        System.Threading.CancellationTokenSource cancellationTokenSource = null;
        private bool IsRuningNow { get; set; } = false;

        DialogWindow dw = null;


        public static WaitingAndWebBox showSource()
        {
            string sstr=Platform.Global.ResourceDictionaryManager.GetResource("SC_VnnoxBDSuccess");
            string sstr2 = Platform.Global.ResourceDictionaryManager.GetResource("SC_VnnoxJump");

            WaitingAndWebBox win = new WaitingAndWebBox();

            if (Evtavo.Platform.Global.GlobalVariable.ctrlWindow != null)
            {
                win.Owner = Evtavo.Platform.Global.GlobalVariable.ctrlWindow;
                win.WindowStartupLocation = WindowStartupLocation.Manual;
                // Places the window at fixed fractions of the control window's size: with Left
                // 100, Width 1000, Top 50 and Height 800, it lands at Left 455 and Top 675.6.
                win.Left = Evtavo.Platform.Global.GlobalVariable.ctrlWindow.Left + Evtavo.Platform.Global.GlobalVariable.ctrlWindow.Width * 0.355;
                win.Top = Evtavo.Platform.Global.GlobalVariable.ctrlWindow.Top + Evtavo.Platform.Global.GlobalVariable.ctrlWindow.Height * 0.782;

            }
            else
            {
                win.Owner = Evtavo.Platform.Global.GlobalVariable.MainWindow;
                win.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }

            win.txtMessage.Text = sstr;
            win.txtHyperlink.Text = sstr2;
            // Queued before ShowDialog, so it runs inside the dialog's message loop once the
            // window is up. Sleep blocks the dispatcher thread, and the DoEvents call between
            // sleeps is what keeps the window painting and taking clicks.
            win.Dispatcher.BeginInvoke(new Action(() =>
            {
                int i = 0;
                // The loop makes at most 50 passes of about 100 ms each, so roughly five seconds.
                // A close after two seconds clears IsWait, and the loop ends at the next check
                // after about 20 passes.
                while (i < 50 && win.IsWait)
                {
                    win.btnClose.Visibility = Visibility.Visible;
                    Evtavo.Platform.Global.DispatcherDoEvents.DoEvents();
                    System.Threading.Thread.Sleep(100);
                    i++;
                }
                // Reached by timeout or after a user close; on timeout this is what dismisses the
                // window and lets ShowDialog return.
                win.Close();

            }), new object[] { });
            win.ShowDialog();
            return win;
        }


        private void Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Documents.Hyperlink hl = sender as System.Windows.Documents.Hyperlink;
            string url = "http://www.cloudplatform.example/?l=en ";
            string netUrl = "http://www.cloudplatform.example/";
            // OEM builds replace each default address with the config value for its key, and a
            // null value keeps the default.
            if (Evtavo.Platform.Global.DataUtil.IsOem())
            {
                netUrl = Evtavo.Platform.Global.ConfigFileManager.GetValueByKey("CloudZHUrl", 1) != null ?
                    Evtavo.Platform.Global.ConfigFileManager.GetValueByKey("CloudZHUrl", 1) : netUrl;
                url = Evtavo.Platform.Global.ConfigFileManager.GetValueByKey("CloudEHUrl", 1) != null ?
                    Evtavo.Platform.Global.ConfigFileManager.GetValueByKey("CloudEHUrl", 1) : url;
            }
            string lan = Evtavo.Platform.Global.GlobalVariable.CurrentLanguage;
            try
            {
                // Only the exact code "ZH" picks netUrl; any other language, including null, opens
                // url, and a failed launch is ignored.
                if (lan == "ZH")
                    System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(netUrl));
                else
                    System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(url));
            }
            catch (Exception )
            {
            }
        }
        private void wb_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            IsWait = false;
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            if (IsRuningNow)
            {
                dw = new DialogWindow();
                dw.Owner = this;
                DialogBoxViewModel dbvm = (DialogBoxViewModel)dw.DataContext;
                dbvm.Content = Platform.Global.ResourceDictionaryManager.GetResource("OperationErrorTip", null).ToString();
                dbvm.Callback = (res) =>
                {
                    switch (res)
                    {
                        case "-1":
                            return;
                        case "0":
                            return;
                        case "1":
                            if (IsRuningNow)
                            {
                                Close();
                                CallBackResult?.Invoke("close");
                                _isCallBackResult = false;
                                Evtavo.Platform.Global.DispatcherDoEvents.DoEvents();
                                cancellationTokenSource?.Cancel();
                            }
                            return;
                        default:
                            return;
                    }

                }
                ;
                dw.ShowDialog();

            }
            else
            {
                Close();
                Evtavo.Platform.Global.DispatcherDoEvents.DoEvents();
                cancellationTokenSource?.Cancel();
            }
        }


        bool AltDown = false;
        private void wb_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if ((e.SystemKey == Key.LeftAlt) || (e.SystemKey == Key.RightAlt))
            {
                AltDown = true;
            }
            else if ((e.SystemKey == Key.F4) && AltDown)
            {
                // An F4 press while AltDown is true is marked handled, so Alt+F4 does not close
                // the window.
                e.Handled = true;
            }
        }

        private void wb_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if ((e.SystemKey == Key.LeftAlt) || (e.SystemKey == Key.RightAlt))
            {
                AltDown = false;
            }
        }
    }
}
