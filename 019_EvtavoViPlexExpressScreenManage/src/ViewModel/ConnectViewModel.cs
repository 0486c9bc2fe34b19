/*
 * Signs one or more screens in with a user name and password. For a single screen, the outcome is
 * shown as a message in the dialog, and the screen's encrypt code is exposed so it can be copied.
 * For several screens, each outcome is written to that screen's OperateStatus instead. Both paths
 * record any encrypt code returned by ConnectScreenWithPW in GlobalVariable.ECodeDic under the
 * screen's sn. IsSsh and IsSsh1 decide whether SshAction runs when the dialog is cancelled or
 * closed.
 */
using Microsoft.Practices.Composite.Presentation.Commands;
using Evtavo.Platform.BLL.Screen;
using Evtavo.Platform.Enums;
using Evtavo.Platform.Global;
using Evtavo.Platform.Model.Bll.ScreenManagement;
using Evtavo.Platform.ViewModel;
using Evtavo.ViPlex.Express.ScreenManage.View;
using Evtavo.ViPlex.Express.Views.View;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace Evtavo.ViPlex.Express.ScreenManage.ViewModel
{
    /// <summary>
    /// View model for the sign-in dialog. A one-item ModelList signs in that screen and waits for
    /// its result. A longer list signs in its screens that are not logged in and closes without waiting.
    /// </summary>
    public class ConnectViewModel : ViewModelBase
    {
        public List<ScreenProtoModel> ModelList;
        ScreenProtoModel _model;
        /// <summary>
        /// When true, some outcomes close the dialog instead of showing a message, and cancelling
        /// invokes SshAction.
        /// </summary>
        public bool IsSsh = false;
        /// <summary>
        /// Starts true and is cleared by the single-screen outcomes AllSuccess, ConnectFailed,
        /// AlreadyLogined and Unknow. PWError and LoginInRemainTime leave it set, so OnClosed still
        /// runs SshAction after them.
        /// </summary>
        public bool IsSsh1 = true;
        private string _user = "admin";

        public string User
        {
            get => _user;
            set
            {
                SetProperty(ref _user, value);
            }
        }
        private bool _encryptCode;

        public bool EncryptCode
        {
            get
            {
                return _encryptCode;
            }
            set
            {
                SetProperty(ref _encryptCode, value);
            }
        }
        string _errorCode;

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
        private string _password;

        public string Password
        {
            get
            {
                return _password;
            }
            set
            {
                Regex regex = new Regex(@"^[a-zA-Z0-9\x21-\x7e]*$");
                Regex reg = new Regex(@"[\u4e00-\u9fa5]");
                if (regex.IsMatch(value) && !reg.IsMatch(value))
                    SetProperty(ref _password, value);
            }
        }

        public Action SshAction;
        public ConnectViewModel()
        {
            ConfirmCmd = new DelegateCommand<object>(OnConfirm, (object arg) => true);
            CancelCmd = new DelegateCommand<object>(OnCancel, (object arg) => true);
        }

        public ICommand ConfirmCmd { get; set; }
        public ICommand CancelCmd { get; set; }
        public ICommand CopyCommmad
        {
            get
            {
                // Each read of this property builds a new command object.
                return new DelegateCommand<object>(OnCopyCommmad, (object arg) => true);
            }
        }

        public void OnCopyCommmad(object obj)
        {
            if (string.IsNullOrWhiteSpace(ErrorCode))
                return;
            // Copies ErrorCode and keeps it after the program exits, retrying up to 5 times with
            // 10 ms between tries. It reads the clipboard back and confirms only when the text
            // matches.
            System.Windows.Forms.Clipboard.SetDataObject(ErrorCode, true, 5, 10);
            if (System.Windows.Forms.Clipboard.GetText() == ErrorCode)
            {
                WaitingBox.ShowResource("CopyReady", 5, 1);
            }
        }
        /// <summary>
        /// Validates the input, then takes one of two paths by list size. An empty ModelList passes
        /// validation but runs neither branch, so the dialog stays open.
        /// </summary>
        public void OnConfirm(object obj)
        {
            if (_model == null && ModelList == null)
            {
                return;
            }
            if (string.IsNullOrWhiteSpace(User))
            {
                WaitingBox.ShowResource("ScreenMgt_UserNameNullTips", 5, 5);
                return;
            }
            if (string.IsNullOrWhiteSpace(Password))
            {
                WaitingBox.ShowResource("NullPassword", 5, 5);
                return;
            }
            if (ModelList != null)
            {
                // The single-screen path runs inside WaitingBox.Show and blocks on _per until the
                // connection callback has handled its outcome.
                if (ModelList.Count() == 1)
                {
                    WaitingBox.Show(() =>
                    {
                        ScreenProtoModel model = ModelList[0];
                        // An already logged-in screen returns before any call, so neither Reset
                        // nor WaitOne is reached.
                        if (model.State == ScreenStateEnum.LOGIN)
                        {
                            return;
                        }
                        ScreenMgmtBLL _bll = new ScreenMgmtBLL();

                        model.Passwd = Password;
                        // Reset comes before the call so a signal left over from an earlier sign-in
                        // cannot release the wait below, and a callback that comes at once is not cleared.
                        _per.Reset();
                        _bll.ConnectScreenWithPW(model, Password, (sn, result, remainTime, description, encryptCode) =>
                        {
                            // Replaces any earlier code for this sn with the new one. The lock
                            // keeps the remove and add of one callback from interleaving with
                            // another callback of this view model.
                            lock (Dic_Lock)
                            {
                                if (!string.IsNullOrWhiteSpace(encryptCode))
                                {
                                    if (GlobalVariable.ECodeDic.ContainsKey(sn))
                                        GlobalVariable.ECodeDic.Remove(sn);
                                    GlobalVariable.ECodeDic.Add(sn, encryptCode);
                                }
                            }
                            switch (result)
                            {
                                // On success the window is closed synchronously on the UI thread.
                                // The password stays on the model.
                                case ConnectFailedResultEnum.AllSuccess:
                                    IsSsh1 = false;
                                    if (obj != null)
                                        System.Windows.Application.Current.Dispatcher.Invoke(() =>
                                        {
                                            (obj as Window).Close();
                                        });

                                    break;
                                // In SSH mode the window is closed from a new task through
                                // InvokeAsync, so the callback does not wait for it, and the
                                // password is kept. Otherwise the stored password is cleared and
                                // ConnectError is shown.
                                case ConnectFailedResultEnum.ConnectFailed:
                                    IsSsh1 = false;
                                    if (obj != null && IsSsh)
                                        Task.Factory.StartNew(() =>
                                        {
                                            System.Windows.Application.Current.Dispatcher.InvokeAsync(() =>
                                            {
                                                (obj as Window).Close();
                                            });
                                        });
                                    else
                                    {
                                        _bll.ClearPassword(sn);
                                        Application.Current.Dispatcher.Invoke(() => WaitingBox.ShowResource("ConnectError", 5, 5));
                                    }
                                    break;
                                // If ECodeDic holds a code for this sn, it is placed in ErrorCode
                                // with EncryptCode set, and the message adds the copy tip so the
                                // user can copy it with CopyCommmad.
                                case ConnectFailedResultEnum.PWError:

                                    _bll.ClearPassword(sn);
                                    string encryptCode1 = "";
                                    if (GlobalVariable.ECodeDic.TryGetValue(sn, out encryptCode1))
                                    {
                                        EncryptCode = true;

                                        ErrorCode = encryptCode1;
                                        WaitingBox.ShowResult(ResourceDictionaryManager.GetResource("LoginFailed") + "," + ResourceDictionaryManager.GetResource("CopyTips"), 5, 1, false);
                                    }
                                    else
                                    {
                                        WaitingBox.ShowResult(ResourceDictionaryManager.GetResource("LoginFailed"), 5, 1, false);
                                    }
                                    break;
                                // The wait time is put in brackets; for example, remainTime 30
                                // gives the tip text followed by " (30s)". The encrypt code
                                // handling is the same as for PWError.
                                case ConnectFailedResultEnum.LoginInRemainTime:
                                    _bll.ClearPassword(sn);
                                    string encryptCode2 = "";
                                    if (GlobalVariable.ECodeDic.TryGetValue(sn, out encryptCode2))
                                    {
                                        EncryptCode = true;

                                        ErrorCode = encryptCode2;
                                        WaitingBox.ShowResult(ResourceDictionaryManager.GetResource("PW_RemainTimeTip") + " (" + remainTime + "s), " + ResourceDictionaryManager.GetResource("CopyTips"), 5, 1, false);
                                    }
                                    else
                                    {
                                        WaitingBox.ShowResult(ResourceDictionaryManager.GetResource("PW_RemainTimeTip") + " (" + remainTime + "s)", 5, 1, false);
                                    }

                                    break;
                                // In SSH mode the window is closed. Otherwise HasOthersLogined is
                                // shown and the password is kept.
                                case ConnectFailedResultEnum.AlreadyLogined:
                                    IsSsh1 = false;
                                    if (obj != null && IsSsh)
                                        Application.Current.Dispatcher.Invoke(() => (obj as Window).Close());
                                    else
                                    {
                                        WaitingBox.ShowResource("HasOthersLogined", 5, 5);
                                    }

                                    break;
                                case ConnectFailedResultEnum.Unknow:
                                    IsSsh1 = false;
                                    if (obj != null && IsSsh)
                                        Application.Current.Dispatcher.Invoke(() => (obj as Window).Close());
                                    else
                                    {
                                        // This message always adds the copy tip, whether or not
                                        // ECodeDic holds a code for the screen.
                                        WaitingBox.ShowResult(ResourceDictionaryManager.GetResource("ConnectError") + "," + ResourceDictionaryManager.GetResource("CopyTips"), 5, 1, false);
                                    }
                                    break;
                            }
                            // Set runs only after the outcome has been handled, which releases the
                            // WaitOne below.
                            _per.Set();
                        }, false);
                        _per.WaitOne();
                    }, ResourceDictionaryManager.GetResource("mes"), null, null, true, false, 10000, true, false);
                }
                // This runs as a separate check, so a one-item list never reaches this branch.
                if (ModelList.Count() > 1)
                {
                    // ToList snapshots the screens not logged in before the loop starts connecting them.
                    foreach (ScreenProtoModel model in ModelList.Where(x => x.State != ScreenStateEnum.LOGIN).ToList())
                    {
                        ScreenMgmtBLL _bll = new ScreenMgmtBLL();
                        // Each screen's model gets the typed password before its connection call,
                        // and the results are applied from the callback, one screen at a time.
                        model.IsSilence = false;
                        model.Passwd = Password;
                        _bll.ConnectScreenWithPW(model, Password, (sn, result, remainTime, description, encryptCode) =>
                        {
                            lock (Dic_Lock)
                            {
                                if (!string.IsNullOrWhiteSpace(encryptCode))
                                {
                                    if (GlobalVariable.ECodeDic.ContainsKey(sn))
                                        GlobalVariable.ECodeDic.Remove(sn);
                                    GlobalVariable.ECodeDic.Add(sn, encryptCode);
                                }
                            }
                            // The callback looks the screen up in ScreenProtoStore by sn, and
                            // updates that stored model rather than the loop variable.
                            ScreenProtoModel screenModel = ScreenProtoStore.GetInstance().GetScreen(sn);
                            switch (result)
                            {
                                case ConnectFailedResultEnum.AllSuccess:
                                    _bll.HandleLoginSuc(screenModel);
                                    break;
                                case ConnectFailedResultEnum.ConnectFailed:
                                    _bll.ClearPassword(sn);
                                    screenModel.OperateStatus = ResourceDictionaryManager.GetResource("ConnectError");
                                    break;
                                case ConnectFailedResultEnum.PWError:
                                    _bll.ClearPassword(sn);
                                    screenModel.OperateStatus = ResourceDictionaryManager.GetResource("LoginFailed");
                                    break;
                                case ConnectFailedResultEnum.LoginInRemainTime:
                                    _bll.ClearPassword(sn);
                                    // Unlike the single-screen message, there is no space or
                                    // bracket here; for example, remainTime 30 gives the tip text
                                    // directly followed by "30s".
                                    screenModel.OperateStatus = ResourceDictionaryManager.GetResource("PW_RemainTimeTip") + remainTime + "s";
                                    break;
                                case ConnectFailedResultEnum.AlreadyLogined:
                                    screenModel.OperateStatus = ResourceDictionaryManager.GetResource("HasOthersLogined");
                                    break;
                                case ConnectFailedResultEnum.Unknow:
                                    screenModel.OperateStatus = ResourceDictionaryManager.GetResource("ErrorCodeInfo11") + " " + description;
                                    break;
                            }
                        }, false);
                    }
                    // The window closes right after the calls are started, so results appear only
                    // through each screen's OperateStatus or HandleLoginSuc.
                    if (obj != null)
                        (obj as Window).Close();
                }
            }
        }
        /// <summary>
        /// Shared by every single-screen confirm on this instance. It starts unset, and each
        /// attempt resets it before connecting.
        /// </summary>
        ManualResetEvent _per = new ManualResetEvent(false);
        /// <summary>
        /// Guards the ECodeDic replacement in both the single-screen and the multi-screen
        /// callbacks.
        /// </summary>
        object Dic_Lock = new object();

        /// <summary>
        /// In SSH mode SshAction runs before the window closes, whatever IsSsh1 holds.
        /// </summary>
        public void OnCancel(object obj)
        {
            if (IsSsh)
                SshAction?.Invoke();
            if (obj != null)
                (obj as Window).Close();

        }

        /// <summary>
        /// SshAction runs only in SSH mode while IsSsh1 is still true, that is, when no
        /// single-screen outcome that clears it has arrived.
        /// </summary>
        public void OnClosed()
        {
            if (IsSsh && IsSsh1)
                SshAction?.Invoke();
        }
    }
}
