/*
 * Guards the reset-information window behind a password check. OnConfirm rejects a blank password
 * with a timed message. A password equal to either of two fixed strings clears ErrorCode and opens
 * ResetInfomationView modally over the main window. Any other password sets ErrorCode to an error
 * text for the view to show. Cancel closes the window passed as the command parameter.
 */
using Microsoft.Practices.Composite.Presentation.Commands;
using Evtavo.Platform.ViewModel;
using Evtavo.ViPlex.Express.ScreenManage.View;
using Evtavo.ViPlex.Express.Views.Enum;
using Evtavo.ViPlex.Express.Views.View;
using Evtavo.ViPlex.Express.Views.ViewModel;
using System;
using System.Windows;
using System.Windows.Input;

namespace Evtavo.ViPlex.Express.ScreenManage.ViewModel
{
    class ResetInfoViewModel : ViewModelBase
    {
        private string _password;
        /// <summary>
        /// Holds the text of the last failed check; it is set to empty on success.
        /// </summary>
        private string _errorCode;
        public ICommand ConfirmCmd
        {
            get;
            set;
        }

        public ICommand CancelCmd
        {
            get;
            set;
        }

        public ResetInfoViewModel()
        {
            this.ConfirmCmd = new DelegateCommand<Object>(this.OnConfirm, arg => true);
            this.CancelCmd = new DelegateCommand<Object>(this.OnCancel, arg => true);
        }

        public string Password
        {
            get
            {
                return _password;
            }

            set
            {
                SetProperty(ref _password, value);
            }
        }

        public string ErrorCode
        {
            get
            {
                return _errorCode;
            }
            set
            {
                SetProperty(ref _errorCode, value);
            }
        }

        public void OnConfirm(Object obj)
        {
            // Whitespace-only input counts as blank. It shows the "NullPassword" resource message
            // with the value 5 and stops before any comparison.
            if (string.IsNullOrWhiteSpace(Password))
            {
                WaitingBox.ShowResource("NullPassword", 5);
                return;
            }

            if ("<reset-password>" == Password || "<admin-password>" == Password)
            {
                // The error is cleared before the dialog opens, because ShowDialog blocks until
                // ResetInfomationView closes.
                this.ErrorCode = "";
                var win = new ResetInfomationView();
                // With the main window as owner, the new window stays above it while open.
                win.Owner = Application.Current.MainWindow;
                win.ShowDialog();
            }
            else
            {
                // A wrong password only sets this text; the window stays open so the user can try
                // again.
                this.ErrorCode = "密码错误";
            }
        }

        public void OnCancel(Object obj)
        {
            if (obj != null)
            {
                // The command parameter is expected to be the Window to close.
                Window win = obj as Window;
                win.Close();
            }
        }

    }
}
