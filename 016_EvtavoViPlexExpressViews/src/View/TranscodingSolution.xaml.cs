/*
 * A modal window owned by and centered over the main window. The close button closes it, pumps
 * pending dispatcher work and cancels the token source if one is set. The two preview key handlers
 * share AltDown so that Alt+F4 is swallowed instead of closing the window. A hyperlink hands its
 * target URI to Process.Start.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Evtavo.ViPlex.Express.Views.ViewModel;

namespace Evtavo.ViPlex.Express.Views.View
{
    /// <summary>
    /// Interaction logic for TranscodingSolution.xaml
    /// </summary>
    public partial class TranscodingSolution
    {
        private bool _isCallBackResult = false;
        public Action<string> CallBackResult { get; set; } = null;

        private bool IsWait=true;

        System.Threading.CancellationTokenSource cancellationTokenSource = null;
        private bool IsRuningNow { get; set; } = false;

        DialogWindow dw = null;
        public TranscodingSolution()
        {
            InitializeComponent();
        }

        private void wb_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            IsWait = false;
        }


        /// <summary>
        /// Creates, shows and returns the window; ShowDialog blocks until the window closes, so the
        /// caller gets back an instance that is already closed.
        /// </summary>
        public static TranscodingSolution showSource()
        {
            TranscodingSolution win = new TranscodingSolution();
            win.Owner = Evtavo.Platform.Global.GlobalVariable.MainWindow;
            win.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            win.ShowDialog();
            return win;
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            if(IsRuningNow)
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
                // Close runs first, DoEvents then processes queued dispatcher work, and only after
                // that is the token source cancelled; the null-conditional call does nothing while
                // no source is assigned.
                Close();
                Evtavo.Platform.Global.DispatcherDoEvents.DoEvents();
                cancellationTokenSource?.Cancel();
            }
        }


        /// <summary>
        /// Set while an Alt key is held and cleared when it is released; the key-down handler reads
        /// it to recognise Alt+F4.
        /// </summary>
        bool AltDown = false;
        private void wb_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // While Alt is held, WPF reports the pressed key in SystemKey rather than Key, so both
            // Alt and F4 are checked there.
            if ((e.SystemKey == Key.LeftAlt) || (e.SystemKey == Key.RightAlt))
            {
                AltDown = true;
            }
            else if ((e.SystemKey == Key.F4) && AltDown)
            {
                // Marking the F4 press handled stops that shortcut from closing the window.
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

        private void Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Documents.Hyperlink hl = sender as System.Windows.Documents.Hyperlink;
            try
            {
                // Any exception while reading NavigateUri or starting the process is caught and
                // ignored, so a missing URI or a failed launch leaves the window as it is.
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(hl.NavigateUri.AbsoluteUri));
            }
            catch (Exception )
            {
            }
        }
    }
}
