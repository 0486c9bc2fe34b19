/*
 * Backs a dialog that changes the connection password, the AP password, or both, on one screen or
 * a batch of screens. The text setters filter input against character rules and silently drop
 * values that break them. The two checkbox setters refresh a warning flag and raise a delayed
 * change notice, which the constructor's handler turns into a HeightChanageAction call. OnConfirm
 * validates in a fixed order, then either checks one screen's stored password and runs the changes
 * inside a WaitingBox, reporting through OnEventOccure, or repeats the change for every logged-in
 * screen whose password matches. ScreenModelList must be filled before confirming, and any command
 * parameter must be a Window, because it is cast and closed.
 */
using Microsoft.Practices.Composite.Presentation.Commands;
using Evtavo.Platform.BLL.Screen;
using Evtavo.Platform.Enums;
using Evtavo.Platform.Global;
using Evtavo.Platform.Model.Bll.ScreenManagement;
using Evtavo.Platform.ViewModel;
using Evtavo.ViPlex.Express.ScreenManage.View;
using Evtavo.ViPlex.Express.ScreenManage.View.UC;
using Evtavo.ViPlex.Express.ScreenManage.View.UC.ScreenSshManager;
using Evtavo.ViPlex.Express.Views.Enum;
using Evtavo.ViPlex.Express.Views.View;
using Evtavo.ViPlex.Express.Views.ViewModel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using Visibility = System.Windows.Visibility;

namespace Evtavo.ViPlex.Express.ScreenManage.ViewModel
{
    public class ChangePWAndAPViewModel : ViewModelBase
    {
        /// <summary>
        /// Its size picks the path in OnConfirm: one entry gets the stored-password check and the
        /// relogin prompt, more than one gets the batch loop, and zero entries change nothing but
        /// still close the window once validation passes.
        /// </summary>
        public List<ScreenProtoModel> ScreenModelList = new List<ScreenProtoModel>();

        /// <summary>
        /// 使用哪个单个model修改APPW和连接密码
        /// </summary>
        private ScreenProtoModel _singleModel = null;

        // 业务属性
        private string oldPasswd = string.Empty;
        /// <summary>
        /// A rejected value leaves the old text in place and raises no notice. The first pattern
        /// allows printable ASCII without the space, the second refuses CJK ideographs, and the
        /// empty string passes both. Example: "ab c1" is dropped because of its space, while
        /// "ab!c1" is stored.
        /// </summary>
        public string OldPasswd
        {
            get => oldPasswd;
            set
            {
                //使用正则判断密码是否符合规则
                Regex reg = new Regex("^[a-zA-Z0-9\\x21-\\x7e]*$");
                Regex reg2 = new Regex(@"[\u4e00-\u9fa5]");

                if (!reg.IsMatch(value) || reg2.IsMatch(value))
                {
                    return;
                }

                oldPasswd = value;
                NotifyPropertyChanged(nameof(OldPasswd));
            }
        }

        // 文本绑定字段
        private string text_PasswordTip2 = ResourceDictionaryManager.GetResource<string>("Text_PasswordTip2") + "~、!、@、#、$、%、^、&、*、-、_、+、=";
        /// <summary>
        /// The field's initializer appends the list of allowed symbols to a localized resource
        /// string, so the tip matches the character set the password setters accept.
        /// </summary>
        public string Text_PasswordTip2
        {
            get => text_PasswordTip2;
            set
            {
                SetProperty(ref text_PasswordTip2, value);
            }
        }
        private string newPasswd = string.Empty;
        /// <summary>
        /// Only letters, digits and ~!@#$%^&amp;*_-+= are kept. Example: "abc?" is dropped and
        /// newPasswd keeps its previous value. Length and character-class rules are checked only in
        /// OnConfirm.
        /// </summary>
        public string NewPasswd
        {
            get => newPasswd;
            set
            {
                //使用正则判断密码是否符合规则
                Regex reg = new Regex(@"^[A-Za-z0-9~!@#$%^&*_\-+=]*$");
                if (!reg.IsMatch(value))
                {
                    return;
                }
                newPasswd = value;
                NotifyPropertyChanged(nameof(NewPasswd));
            }
        }

        private string retypedPasswd = string.Empty;
        /// <summary>
        /// Uses the same filter as NewPasswd. Whether it equals NewPasswd is checked only when the
        /// user confirms.
        /// </summary>
        public string RetypedPasswd
        {
            get => retypedPasswd;
            set
            {
                //使用正则判断密码是否符合规则
                Regex reg = new Regex(@"^[A-Za-z0-9~!@#$%^&*_\-+=]*$");
                if (!reg.IsMatch(value))
                {
                    return;
                }

                retypedPasswd = value;
                NotifyPropertyChanged(nameof(RetypedPasswd));
            }
        }

        private string _aPPassword = string.Empty;
        /// <summary>
        /// Uses the same filter as NewPasswd, but stores the value through SetProperty instead of
        /// NotifyPropertyChanged.
        /// </summary>
        public string APPassword
        {
            get => _aPPassword;
            set
            {
                //使用正则判断密码是否符合规则
                Regex reg = new Regex(@"^[A-Za-z0-9~!@#$%^&*_\-+=]*$");
                if (!reg.IsMatch(value))
                {
                    return;
                }

                SetProperty(ref _aPPassword, value);
            }
        }
        private bool _isConnectPWChecked = true;
        /// <summary>
        /// After storing the value, it recomputes the warning flag. A background task then waits
        /// 100 ms and raises this class's PropertyChanged again, and the constructor's handler
        /// reacts by calling HeightChanageAction.
        /// </summary>
        public bool IsConnectPWChecked
        {
            get => _isConnectPWChecked;
             set
            {
                SetProperty(ref _isConnectPWChecked, value);
                IsShowTextTipChangeAPPWFail();

                TaskAsyncHelper.RunAsync(() =>
                {
                    Thread.Sleep(100);
                    NotifyPropertyChanged(nameof(IsConnectPWChecked));
                });
            }
        }

        private bool _isShowTextTip_ChangeAPPWFail = false;
        /// <summary>
        /// True only while both checkboxes are ticked.
        /// </summary>
        public bool IsShowTextTip_ChangeAPPWFail
        {
            get => _isShowTextTip_ChangeAPPWFail;
            set
            {
                SetProperty(ref _isShowTextTip_ChangeAPPWFail, value);
            }
        }


        private bool _isAPPWChecked = false;
        /// <summary>
        /// Starts unticked, while the connection password box starts ticked, so by default only the
        /// connection password is changed.
        /// </summary>
        public bool IsAPPWChecked
        {
            get => _isAPPWChecked;
            set
            {
                SetProperty(ref _isAPPWChecked, value);
                IsShowTextTipChangeAPPWFail();

                TaskAsyncHelper.RunAsync(() =>
                {
                    Thread.Sleep(100);
                    NotifyPropertyChanged(nameof(IsAPPWChecked));
                });
            }
        }

        /// <summary>
        /// The flag is reset before the check so that unticking either box clears the tip.
        /// </summary>
        private void IsShowTextTipChangeAPPWFail()
        {
            IsShowTextTip_ChangeAPPWFail = false;

            if (IsConnectPWChecked && IsAPPWChecked)
            {
                IsShowTextTip_ChangeAPPWFail = true;
            }
        }

        // 业务方法
        public ICommand ConfirmCmd { get; set; }
        public ICommand CancelCmd { get; set; }

        /// <summary>
        /// Both commands can always execute. The subscription is to the event declared in this
        /// class, which NotifyPropertyChanged raises.
        /// </summary>
        public ChangePWAndAPViewModel()
        {
            ConfirmCmd = new DelegateCommand<object>(OnConfirm, (arg) => { return true; });
            CancelCmd = new DelegateCommand<object>(OnCancel, (arg) => { return true; });

            PropertyChanged += ChangePWAndAPViewModel_PropertyChanged;
        }

        /// <summary>
        /// Only the two checkbox names trigger the resize callback; any other property name is
        /// ignored.
        /// </summary>
        private void ChangePWAndAPViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(IsAPPWChecked):
                case nameof(IsConnectPWChecked):
                    {
                        HeightChanageAction?.Invoke();
                        break;
                    }
            }
        }

        /// <summary>
        /// Invoked without arguments when a checkbox change is announced; a null value is skipped.
        /// </summary>
        public Action HeightChanageAction { get; set; }

        /// <summary>
        /// Each read of this property builds a new command, and its handler does nothing.
        /// </summary>
        public ICommand Loaded
        {
            get
            {
                return new DelegateCommand<object>(OnLoaded, (arg) => { return true; });
            }
        }

        public void OnLoaded(object obj)
        {
        }

        /// <summary>
        /// Validation runs in a fixed order: old password, then at least one option, then the AP
        /// password, then the new and retyped passwords. Each failure shows a localized tip and
        /// returns without closing the window.
        /// </summary>
        public void OnConfirm(object obj)
        {
            if(ScreenModelList == null)
            {
                return;
            }

            #region 非空判断
            // The old password is required even when only the AP password is being changed.
            if (string.IsNullOrEmpty(oldPasswd))
            {
                WaitingBox.ShowResource("ScreenMgt_OriginalPWIsNullTips", 5, 5);
                return;
            }


            //修改应用连接密码、修改密码，至少选中一个
            if (!IsConnectPWChecked && !IsAPPWChecked)
            {
                // Ticking neither box is treated as nothing to do: the window closes and no change
                // is made.
                if (obj != null)
                {
                    ((Window)obj).Close();
                }
                return;
            }

            //若修改应用连接密码
            if (IsAPPWChecked)
            {
                // The AP password is checked for emptiness, then for a length of 8 to 24, then for
                // its format; the first failing check stops the confirmation.
                if (string.IsNullOrEmpty(APPassword))
                {
                    WaitingBox.ShowResource("ScreenMgt_APPWIsNullTips", 5, 5);
                    return;
                }

                if (!CheckPWLength(APPassword))
                {
                    WaitingBox.ShowResource("Text_PasswordErrorTip1", 5, 5);
                    return;
                }

                if (!CheckPWFormat(APPassword))
                {
                    WaitingBox.ShowResource("Text_PasswordErrorTip2", 5, 5);
                    return;
                }
            }

            //若修改连接密码
            if (IsConnectPWChecked)
            {
                // The new password goes through the same checks as the AP password and must also
                // equal the retyped value.
                if (string.IsNullOrEmpty(newPasswd))
                {
                    WaitingBox.ShowResource("ScreenMgt_NewPWIsNullTips", 5, 5);
                    return;
                }

                if (!CheckPWLength(NewPasswd))
                {
                    WaitingBox.ShowResource("Text_PasswordErrorTip1", 5, 5);
                    return;
                }

                if (!CheckPWFormat(NewPasswd))
                {
                    WaitingBox.ShowResource("Text_PasswordErrorTip2", 5, 5);
                    return;
                }

                // 两次输入的不一致
                if (newPasswd != retypedPasswd)
                {
                    WaitingBox.ShowResource("ScreenMgt_ReNewPWError", 5, 5);
                    return;
                }
            }
            #endregion

            #region 修改单个屏

            if(ScreenModelList.Count() == 1)
            {
                _singleModel =  ScreenModelList[0];
                // Compares against the password held in ScreenProtoStore for this serial number,
                // not against the list entry, so a wrong old password stops the change before any
                // request is sent.
                if (oldPasswd != ((ScreenProto)ScreenProtoStore.GetInstance().GetScreen(_singleModel.Sn)).Passwd)
                {
                    WaitingBox.ShowResource("ScreenMgt_OriginalPWError", 5, 5);
                    return;
                }
                WaitingBox.Show(() =>
                {
                    ScreenMgmtBLL bll = new ScreenMgmtBLL();

                    if (IsAPPWChecked)
                    {
                        // The AP change is called directly inside the waiting box, while the
                        // connection password change is posted to the dispatcher.
                        bll.ChangeAPPW(_singleModel.Sn, APPassword);
                    }
                    if (IsConnectPWChecked)
                    {
                        ScreenMgmtBLL screenMgmt = new ScreenMgmtBLL();

                        // ChangePassword runs on the UI dispatcher. OnEventOccure reports its
                        // outcome on the UI thread and reads _singleModel, which was set above.
                        Application.Current.Dispatcher.InvokeAsync(new Action(() =>
                        {
                            screenMgmt.ChangePassword(_singleModel, NewPasswd, (msg, result) => DispatcherHelper.InvokeAsync(() => OnEventOccure(msg, result)));
                        }));
                    }
                }, ResourceDictionaryManager.GetResource<string>("mes"), null, null, true, false, 10 * 1000);
            }
            #endregion
            else if(ScreenModelList.Count() > 1)
            {
                #region 批量修改
                
                // Screens that are not in the LOGIN state are skipped without any status.
                // Logged-in screens whose password matches each get their own waiting box, and the
                // rest get an error status on their row.
                foreach (var model in ScreenModelList)
                {
                    if(((ScreenProto)model).State == ScreenStateEnum.LOGIN)
                    {
                        if(((ScreenProto)model).Passwd == OldPasswd)
                        {
                            WaitingBox.Show(() =>
                            {
                                ScreenMgmtBLL bll = new ScreenMgmtBLL();

                                if (IsAPPWChecked)
                                {
                                    bll.ChangeAPPW(model.Sn, APPassword);

                                }

                                if (IsConnectPWChecked)
                                {
                                    ScreenMgmtBLL bll1 = new ScreenMgmtBLL();
                                    // On success, that screen is logged out. The batch path shows
                                    // no relogin dialog and reports no failure.
                                    bll1.ChangePassword(model, NewPasswd, (msg, ret) =>
                                    {
                                        if (ret)
                                        {
                                            bll.LogoutScreen(model);
                                        }
                                    });

                                }
                            }, ResourceDictionaryManager.GetResource<string>("mes"), null, null, true, false, 10 * 1000);

                        }
                        else
                        {
                            model.OperateStatus = ResourceDictionaryManager.GetResource<string>("ScreenMgt_OriginalPWError");
                        }
                    }
                }
                #endregion
            }


            // Runs after both paths, so the window may close before queued password changes
            // finish.
            if (obj != null)
            {
                ((Window)obj).Close();
            }
        }

        /// <summary>
        /// On success, it logs the single screen out and offers to reconnect it. On failure, it
        /// shows the message it received. It reads _singleModel, which only the single-screen path
        /// sets.
        /// </summary>
        private void OnEventOccure(string msg, bool result)
        {
            if (result)
            {
                new ScreenMgmtBLL().LogoutScreen(_singleModel);
                DialogWindow dialogWindow = new DialogWindow();
                DialogBoxViewModel ctx = (DialogBoxViewModel)dialogWindow.DataContext;
                ctx.ImageFlag = DialogTypeEnum.RELOGON_TIP;
                ctx.Content = ResourceDictionaryManager.GetResource<string>("ReLoginContent");
                ctx.ImagSource = "/Evtavo.ViPlex.Express.Views;component/Themes/Images/nova/waring.png";
                ctx.Title = ResourceDictionaryManager.GetResource<string>("DialogTitle_Notice");
                ctx.LeftButtonText = ResourceDictionaryManager.GetResource<string>("ReLogin");
                ctx.RightButtomText = ResourceDictionaryManager.GetResource<string>("DialogTitle_Cancel");
                ctx.LeftButtonIsVisible = Visibility.Visible;
                ctx.Callback = (res) =>
                {
                    // Only the callback value "1" opens ConnectView for the same screen; any other
                    // value just closes the dialog.
                    if (res == "1")
                    {
                        ConnectView connectView = new ConnectView(new List<ScreenProtoModel>() { _singleModel }, false, null);
                        connectView.ShowDialog();
                    }
                };
                dialogWindow.ShowDialog();
            }
            else
            {
                // The failure dialog is posted to the dispatcher, which adds one more queue hop on
                // top of the caller's DispatcherHelper call.
                System.Windows.Application.Current.Dispatcher.InvokeAsync(new Action(() =>
                {
                    DialogWindow dialogWindow = new DialogWindow();
                    DialogBoxViewModel ctx = (DialogBoxViewModel)dialogWindow.DataContext;

                    ctx.SetDialogType(DialogTypeEnum.TIP, msg);
                    ctx.LeftButtonIsVisible = Visibility.Hidden;

                    dialogWindow.ShowDialog();
                }));
            }
        }

        /// <summary>
        /// Closes the window without touching any screen; input typed so far is discarded with the
        /// view.
        /// </summary>
        public void OnCancel(object obj)
        {
            if (obj != null)
            {
                ((Window)obj).Close();
            }
        }



        #region INotifyPropertyChanged
        /// <summary>
        /// The constructor's handler listens to this event, which NotifyPropertyChanged raises;
        /// values stored through SetProperty go through ViewModelBase's own notification.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        public void NotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        /// <summary>
        /// Both bounds are inclusive: lengths 8 and 24 pass, while 7 and 25 fail.
        /// </summary>
        private bool CheckPWLength(string pw)
        {
            if (pw.Length >= 8 && pw.Length <= 24)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The pattern comes from DataUtil.AtLeastThreeTypes. The 100 ms match timeout means a slow
        /// match throws RegexMatchTimeoutException instead of returning false.
        /// </summary>
        private bool CheckPWFormat(string pw)
        {
            Regex regex = new Regex(DataUtil.AtLeastThreeTypes, RegexOptions.None, TimeSpan.FromMilliseconds(100));
            if (regex.IsMatch(pw))
            {
                return true;
            }
            return false;
        }

    }



}
