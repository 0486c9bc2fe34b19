/*
 * A password-change dialog's view model for a single screen. The three password properties filter
 * typed characters, and the confirm command checks the inputs in a fixed order, showing a resource
 * message and stopping at the first check that fails. Once every check passes, the change is sent
 * through ScreenMgmtBLL and the dialog closes. The result comes back later in OnEventOccure. On
 * success the screen is logged out and the user is offered a new sign-in through ConnectView; on
 * failure the returned message is shown.
 */
using Microsoft.Practices.Composite.Presentation.Commands;
using Evtavo.Platform.BLL.Screen;
using Evtavo.Platform.Global;
using Evtavo.Platform.Model.Bll.ScreenManagement;
using Evtavo.ViPlex.Express.ScreenManage.View;
using Evtavo.ViPlex.Express.Views.Enum;
using Evtavo.ViPlex.Express.Views.View;
using Evtavo.ViPlex.Express.Views.ViewModel;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;
using System.ComponentModel;

namespace Evtavo.ViPlex.Express.ScreenManage.ViewModel
{
    public class ChangePasswordViewModel : INotifyPropertyChanged
    {
        private string oldPasswd;
        private string newPasswd;
        private string retypedPasswd;

        /// <summary>
        /// The screen whose password is changed. The parameterless constructor leaves it null, and
        /// OnConfirm then does nothing until it is assigned.
        /// </summary>
        public ScreenProtoModel ScreenViewModel;

        public string OldPasswd
        {
            get => oldPasswd;
            set
            {
                // Only letters, digits, underscore and hyphen pass, and the empty string also
                // matches because of the star. A value with any other character, such as a space,
                // is dropped without notification, so the field keeps its last accepted value.
                Regex regex = new Regex("^[a-zA-Z_\\-0-9]*$");
                if (regex.IsMatch(value))
                {
                    oldPasswd = value;
                    NotifyPropertyChanged("OldPasswd");
                }
            }
        }
        public string NewPasswd
        {
            get => newPasswd;
            set
            {
                // Same character rule as OldPasswd.
                Regex regex = new Regex("^[a-zA-Z_\\-0-9]*$");
                if (regex.IsMatch(value))
                {
                    newPasswd = value;
                    NotifyPropertyChanged("NewPasswd");
                }
            }
        }
        public string RetypedPasswd
        {
            get => retypedPasswd;
            set
            {
                // Same character rule as OldPasswd.
                Regex regex = new Regex("^[a-zA-Z_\\-0-9]*$");
                if (regex.IsMatch(value))
                {
                    retypedPasswd = value;
                    NotifyPropertyChanged("RetypedPasswd");
                }
            }
        }

        public ICommand ConfirmCmd { get; set; }
        public ICommand CancelCmd { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;
        public void NotifyPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public ChangePasswordViewModel(ScreenProtoModel selectedModel)
        {
            ScreenViewModel = selectedModel;
            ConfirmCmd = new DelegateCommand<object>(OnConfirm, (object arg) => true);
            CancelCmd = new DelegateCommand<object>(OnCancel, (object arg) => true);
        }
        public ChangePasswordViewModel()
        {
            ConfirmCmd = new DelegateCommand<object>(OnConfirm, (object arg) => true);
            CancelCmd = new DelegateCommand<object>(OnCancel, (object arg) => true);
        }

        /// <summary>
        /// The checks run in this order: old password present, old password matching the stored
        /// one, new password present, new password format, and retyped copy equal. For example, old
        /// "abc123" correct, new "pass_01" and retyped "pass_1" fail only at the last step, with
        /// ScreenMgt_ReNewPWError.
        /// </summary>
        public void OnConfirm(object obj)
        {
            if (ScreenViewModel == null)
            {
                return;
            }
            if (string.IsNullOrEmpty(oldPasswd))
            {
                WaitingBox.ShowResource("ScreenMgt_OriginalPWIsNullTips", 5, 5);
                return;
            }
            // The old password is compared with the screen held in ScreenProtoStore under this Sn,
            // not with the Passwd on ScreenViewModel itself.
            if (oldPasswd != ScreenProtoStore.GetInstance().GetScreen(ScreenViewModel.Sn).Passwd)
            {
                WaitingBox.ShowResource("ScreenMgt_OriginalPWError", 5, 5);
                return;
            }
            if (string.IsNullOrEmpty(newPasswd))
            {
                WaitingBox.ShowResource("ScreenMgt_NewPWIsNullTips", 5, 5);
                return;
            }
            // The format rule is in ValidationOfData.IsPSCheckedWell, which gets the bounds 6 and
            // 18.
            if (ValidationOfData.IsPSCheckedWell(NewPasswd, 6, 18) == false)
            {
                WaitingBox.ShowResource("ScreenMgt_PWFormatErrorTips", 5, 5);
                return;
            }
            if (newPasswd != retypedPasswd)
            {
                WaitingBox.ShowResource("ScreenMgt_ReNewPWError", 5, 5);
                return;
            }
            ScreenMgmtBLL _bll = new ScreenMgmtBLL();
            // The change is queued on the dispatcher and the window closes at once. The result
            // arrives later, from the network's thread, and OnEventOccure runs on the UI thread.
            Application.Current.Dispatcher.InvokeAsync(new Action(() =>
            {
                _bll.ChangePassword(ScreenViewModel, NewPasswd, (msg, result) => DispatcherHelper.InvokeAsync(() => OnEventOccure(msg, result)));
            }));
            // The command parameter is expected to be the dialog's Window. It closes before the
            // change's result arrives.
            if (obj != null)
                (obj as Window).Close();

        }

        /// <summary>
        /// Handles the change result on the UI thread. On success it ends the screen's session
        /// through LogoutScreen and then shows a notice dialog with a re-login button.
        /// </summary>
        private void OnEventOccure(string msg, bool result)
        {
            if (result)
            {
                ScreenMgmtBLL _bll = new ScreenMgmtBLL();
                _bll.LogoutScreen(ScreenViewModel);
                DialogWindow dialog = new DialogWindow();
                DialogBoxViewModel viewmodel = (DialogBoxViewModel)dialog.DataContext;

                viewmodel.ImageFlag = DialogTypeEnum.ImageAndButtons;
                viewmodel.Content = ResourceDictionaryManager.GetResource("ReLoginContent");
                viewmodel.ImagSource = "/Evtavo.ViPlex.Express.Views;component/Themes/Images/nova/waring.png";
                viewmodel.Title = ResourceDictionaryManager.GetResource("DialogTitle_Notice");
                viewmodel.LeftButtonText = ResourceDictionaryManager.GetResource("ReLogin");
                viewmodel.RightButtomText = ResourceDictionaryManager.GetResource("DialogTitle_Cancel");
                viewmodel.LeftButtonIsVisible = System.Windows.Visibility.Visible;

                viewmodel.Callback = res =>
                {
                    // Only the callback result "1" opens ConnectView, and only for this one
                    // screen.
                    if (res == "1")
                    {
                        ConnectView view = new ConnectView(new List<ScreenProtoModel>() { ScreenViewModel }, false, null);
                        view.ShowDialog();
                    }
                };
                dialog.ShowDialog();
            }
            else
            {
                DialogWindow dialog = new DialogWindow();
                DialogBoxViewModel viewmodel = (DialogBoxViewModel)dialog.DataContext;
                // On failure, the message passed back by ChangePassword is shown as it stands.
                viewmodel.SetDialogType(DialogTypeEnum.Image, msg);
                dialog.ShowDialog();
            }
        }

        /// <summary>
        /// Closes the dialog passed as the command parameter without changing anything.
        /// </summary>
        public void OnCancel(object obj)
        {
            if (obj != null)
                (obj as Window).Close();

        }
    }
}
