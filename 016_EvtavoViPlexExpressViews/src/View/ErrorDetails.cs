/*
 * Modal window that lists playback exception records, with a close button that asks for
 * confirmation while an operation is flagged as running. showSource creates the window centred on
 * the main window, either fills the view model's list or switches it to a no-data state, and
 * blocks until the window closes. Closing cancels the shared cancellation token source. In the
 * confirmed path it also reports "close" through CallBackResult. Alt+F4 is suppressed by tracking
 * the Alt key across the key-down and key-up previews, and a context menu copy puts a menu item's
 * Tag text on the clipboard.
 */
using Evtavo.Platform.Global;
using Evtavo.Platform.Log;
using Evtavo.Platform.Model.Data;
using Evtavo.ViPlex.Express.Views.ViewModel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Threading;

namespace Evtavo.ViPlex.Express.Views.View
{
    public partial class ErrorDetails : System.Windows.Window
    {
        private bool _isCallBackResult;

        public Action<string> CallBackResult { get; set; } = null;

        private bool IsWait = true;

        private System.Threading.CancellationTokenSource cancellationTokenSource = null;

        private bool IsRuningNow { get; set; } = false;
        private DialogWindow dw =null;
        public ErrorDetails()
        {
            InitializeComponent();
        }

        private void wb_Closing(object sender, CancelEventArgs e)
        {
            IsWait = false;
        }

        /// <summary>
        /// Returns only after ShowDialog ends, so the caller receives a window that has already
        /// closed; an empty list sets IsNoDataVisible and leaves PlayExceptionList unassigned.
        /// </summary>
        public static ErrorDetails showSource(List<PlayExceptionData> playExceptionDatas)
        {
            var wnd = new ErrorDetails();
            wnd.Owner = GlobalVariable.MainWindow;
            wnd.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            ErrorDetailsViewModel model = wnd.DataContext as ErrorDetailsViewModel;
            if (playExceptionDatas.Count == 0)
            {
                model.IsNoDataVisible = true;
            }
            else
            {
                model.PlayExceptionList = playExceptionDatas;
                model.IsNoDataVisible = false;
            }

            wnd.ShowDialog();
            return wnd;
        }
        bool AltDown = false;
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {        
            if (IsRuningNow)
            {
                dw = new DialogWindow();
                dw.Owner = this;
                DialogBoxViewModel model = (DialogBoxViewModel)dw.DataContext;
                model.Content =ResourceDictionaryManager.GetResource("OperationErrorTip").ToString() ;                
                // Results "-1" and "0" leave this window open; only "1" closes it, and only if
                // IsRuningNow is still true when the callback runs.
                model.Callback = new Action<string>((string res) =>
                {
                    if (res == "-1")
                    {
                        return;
                    }
                    else if (res == "0")
                    {
                        return;
                    }
                    else if (res == "1")
                    {
                        if (IsRuningNow)
                        {
                            this.Close();

                            CallBackResult?.Invoke("close");

                            _isCallBackResult = false;
                            DispatcherDoEvents.DoEvents();
                            // Cancellation comes last, after the window has closed, "close" has
                            // been reported and the result flag has been reset; the token source
                            // may be null, in which case nothing is cancelled.
                            cancellationTokenSource?.Cancel();
                        }
                    }
                });
                dw.ShowDialog();
                
            }
            else
            {                
                this.Close();
                DispatcherDoEvents.DoEvents();
                cancellationTokenSource?.Cancel();
            }            
        }

        private void wb_PreviewKeyDown(object sender, KeyEventArgs e)
        {           
            // While Alt is held, key presses arrive in SystemKey, so both Alt and F4 are checked
            // there; AltDown stays true until the matching key-up preview clears it.
            if (e.SystemKey == Key.LeftAlt || e.SystemKey == Key.RightAlt)
            {
                AltDown = true;
                return;
            }
            
            if (e.SystemKey == Key.F4 && AltDown)
            {
                // Marking Alt+F4 as handled stops that shortcut from closing the window, so it
                // cannot skip the confirmation and cancellation steps in btnClose_Click.
                e.Handled = true;
                return;
            }
        }

        private void wb_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.SystemKey == Key.LeftAlt || e.SystemKey == Key.RightAlt)
            {
                AltDown = false;
                return;
            }

        }

        private void Copy_Click(object sender, RoutedEventArgs e)
        {
            //1.获取事件的发送者
            MenuItem mi = sender as MenuItem;
            //2.将数据保存到剪贴板里面
            Clipboard.SetText(mi.Tag.ToString());
        }
    }
}
