/*
 * A confirmation dialog owned by the main window that reports the user's choice through a callback
 * passed at construction. Apply passes true, Cancel passes false, and both hide the window instead
 * of closing it.
 */
using Evtavo.Platform.Global;
using System;
using System.Windows;

namespace Evtavo.ViPlex.Express.PlayList.View
{
    public partial class NoticeTextInconsistentWindow : Window
    {
        private Action<bool> ConfirmCallbak;

        public NoticeTextInconsistentWindow(Action<bool> action)
        {
            this.InitializeComponent();
            Owner = GlobalVariable.MainWindow;
            ConfirmCallbak = action;
        }

        private void Apply_Click(object sender, RoutedEventArgs e)
        {
            if (ConfirmCallbak != null)
                ConfirmCallbak(true);
            Hide();
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            if (ConfirmCallbak != null)
                ConfirmCallbak(false);
            Hide();
        }

        /// <summary>
        /// Hide does not raise Closed, so this handler reports false only when the window is
        /// actually closed.
        /// </summary>
        private void Window_Closed(object sender, EventArgs e)
        {
            if (ConfirmCallbak != null)
                ConfirmCallbak(false);
        }
    }
}
