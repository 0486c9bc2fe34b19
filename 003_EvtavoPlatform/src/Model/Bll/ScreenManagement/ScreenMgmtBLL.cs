/*
 * Finds display terminals over UDP, keeps them in the shared ScreenProtoStore, and drives their
 * connect, login, logout, delete, rename, password and AP-password operations, reporting most
 * outcomes as analytics events through GrowingIOHelper. A search feeds OnSearched, which adds or
 * refreshes store entries. Connecting goes through ConnectHelper (skipped for screens whose HTTPS
 * port is 16674) and then LoginHelper, and a successful login runs HandleLoginSuc, which marks the
 * screen LOGIN, saves it and starts background reads of the device model id, function
 * configuration and AP settings. Several operations keep their in-flight parameters in instance
 * fields and answer through callbacks, while others block the calling thread on a counter or an
 * event until a callback fires. The constructor also installs this instance's token-check and
 * re-login handlers as static hooks on GatewayHttpRequest when none are set.
 */
using Newtonsoft.Json;
using Evtavo.Platform.BLL.OnlineUG;
using Evtavo.Platform.BLL.Screen;
using Evtavo.Platform.BLL.Screen.ScreenCtrl.NetWorkConfigManage;
using Evtavo.Platform.BLL.Screen.ScreenCtrl.TerminalInfo.Model;
using Evtavo.Platform.Configs;
using Evtavo.Platform.DAL;
using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Platform.DAL.Player.Access.Model;
using Evtavo.Platform.DAL.Player.Access.Network;
using Evtavo.Platform.DAL.Player.Access.PlaySolution;
using Evtavo.Platform.DAL.Player.Access.ScreenProperties;
using Evtavo.Platform.DAL.Player.Access.SysOuter;
using Evtavo.Platform.DAL.Player.Access.Upgrade;
using Evtavo.Platform.Enums;
using Evtavo.Platform.Gateway;
using Evtavo.Platform.Global;
using Evtavo.Platform.Helper;
using Evtavo.Platform.HTTP;
using Evtavo.Platform.Model.Bll.ScreenManagement;
using Evtavo.Platform.Model.Data;
using CommonSetResult = Evtavo.Platform.Model.Data.CommonSetResult;
using Evtavo.ViPlex.Express.Views.Enum;
using Evtavo.ViPlex.Express.Views.View;
using Evtavo.ViPlex.Express.Views.ViewModel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

namespace Evtavo.Platform.Model.Bll.ScreenManagement   //20180725 迁移至 BLL
{
    /// <summary>
    /// Instance fields carry state between a request and its callbacks: Rename and ChangePassword
    /// store their target and observer here, so a new call replaces the values that a pending
    /// call's callbacks will read, and ChangeAPPW shares one event and one result flag across
    /// calls.
    /// </summary>
    public class ScreenMgmtBLL
    {
        /// <summary>
        /// Screen whose password is being changed; set by ChangePassword and read by
        /// OnChangePasswordSuccess.
        /// </summary>
        private ScreenProtoModel _model = null;

        private OnlineUpgradeBLL _onlineUpgradeBLL;

        /// <summary>
        /// Play-solution client used by RevokeSpots, GetSpotsScreen and HasSpotsScreen.
        /// </summary>
        private readonly PlaySolutionManager psm = new PlaySolutionManager();
        #region Search
        public ScreenMgmtBLL()
        {
            _onlineUpgradeBLL = new OnlineUpgradeBLL();
            // Both hooks are static and are assigned only while empty, so the first ScreenMgmtBLL
            // created supplies the handlers and later instances leave them as they are.
            if (GatewayHttpRequest.TryLoginInAction == null)
            {
                    GatewayHttpRequest.TryLoginInAction = TryLoginScreenWithPW;
            }
            if (GatewayHttpRequest.CheckTokenValid == null)
            {
                GatewayHttpRequest.CheckTokenValid += CheckLoginValid;
            }
        }

        /// <summary>
        /// Serializes the store refresh started by each Search call, so overlapping searches run
        /// SearchScreenUpdate one after another.
        /// </summary>
        private readonly object SearchLock = new object();
        /// <summary>
        /// The store refresh runs on a pool thread and is not awaited; the caller's thread then
        /// sleeps 200 ms before starting the shared UDP searcher and sending the search request,
        /// whose replies arrive in OnSearched. The only ordering between the refresh and the
        /// replies is this delay.
        /// </summary>
        public void Search()
        {
            // 寻找之前，建立 screenlist
            Task.Run(() =>
            {
                lock (SearchLock)
                {
                    //SearchScreenStroe不要传screenlist进来，避免赋值对象发生改变
                    ScreenProtoStore.GetInstance().SearchScreenUpdate(ConnectScreen);
                }
            });
            Thread.Sleep(200);
            var m = UdpScreenSearcher.GetInstance(OnSearched);
            m.Start();
           
            m.RequestSearch();
        }

        /// <summary>
        /// Same reply path as Search, but asks one IP address instead of sending the general
        /// request, and skips the store refresh and the 200 ms pause.
        /// </summary>
        public void SearchSingleIP (string ip)
        {
            var m = UdpScreenSearcher.GetInstance(OnSearched);
            m.Start();

            m.SearchSingleIP(ip);
        }

        /// <summary>
        /// Queries each listed address through the shared searcher; replies reach OnSearched.
        /// </summary>
        public void SearchSingleIPs(List<string> ips)
        {
            var m = UdpScreenSearcher.GetInstance(OnSearched);

            m.SearchSingleIPs(ips);
        }

        /// <summary>
        /// Replies can arrive on several threads; this lock makes the check-then-add on
        /// SearchScreenlist atomic, so two concurrent replies for the same Sn cannot both add an
        /// entry here.
        /// </summary>
        private object locker = new Object();
        /// <summary>
        /// Null replies are ignored. A reply whose Sn is not yet in SearchScreenlist creates a new
        /// model in LOGOUT with default credentials; a known Sn has its address, size, alias, ports
        /// and privacy flags overwritten from the reply. The search time is then stamped and, for
        /// replies from the system-settings APK, the system state may change.
        /// </summary>
        private void OnSearched(SearchResult result)
        {
            if (result == null)
            {
                return;
            }

            lock (locker)
            {
                #region 将回复的信息更新至对应的sp中

                var sn = result.Sn;

                ScreenProto Tele;
                ScreenProtoModel sp;
                if (!ScreenProtoStore.GetInstance().SearchScreenlist.Any(x => x.Sn == sn))
                {
                    // The product name, platform and both entrance ports are set from the reply
                    // after construction.
                    Tele = createNewScreen(result);
                    sp = new ScreenProtoModel(Tele)
                    {
                        ProductName = result.ProductName,
                        Platform = result.Platform
                    };
                    sp.TerminalEntrancePortWebSocket = result.TerminalEntrancePortWebSocket;
                    sp.TerminalEntrancePortHttps = result.TerminalEntrancePortHttps;
                    ScreenProtoStore.GetInstance().SearchScreenlist.Add(sp);
                }
                else
                {
                    sp = ScreenProtoStore.GetInstance().SearchScreenlist.First(x => x.Sn == sn);
                    UpdateScreenByUDPResult(sp, result);
                }

                #endregion

                #region 对部分sp已登陆的发包，进行处理

                #region 系统升级当前状态
                // Stamped for new and known screens alike, as the time of the latest reply.
                sp.SearchTime = DateTime.Now;
                switch (result.APKName)
                {
                    case ConnectAPKNameEnum.SystemSetting:
                        {
                            // The entry is fetched again by Sn through GetScreen rather than using
                            // sp. Only SystemSetting replies reach this branch; replies with any
                            // other APKName change nothing beyond SearchTime.
                            var PScreenPS = ScreenProtoStore.GetInstance().GetScreen(sp.Sn);
                            // A screen on HTTPS port 16674 that is already Connected keeps its
                            // system state unchanged; any other screen that answers on the settings
                            // channel and is not logged in there can be connected (LOGOUT).
                            if (PScreenPS.TerminalEntrancePortHttps == 16674 && PScreenPS.State == ScreenStateEnum.LOGIN)
                            {
                                break;
                            }
                            if (PScreenPS.SysScreenState != ScreenStateEnum.LOGIN)
                            {
                                ScreenProtoStore.GetInstance().ChangeSysScreenState(sn, ScreenStateEnum.LOGOUT);
                            }
                        }
                        break;
                }

                #endregion

                #endregion
            }
        }

        /// <summary>
        /// Closes the shared searcher obtained with the same handler; Search, SearchSingleIP and
        /// SearchSys call Start again before sending.
        /// </summary>
        public void CloseSearch()
        {
            UdpScreenSearcher.GetInstance(OnSearched).Close();
        }

        /// <summary>
        /// Sends the system-only search request; its replies go through OnSearched like any other,
        /// where SystemSetting replies can set the system state to LOGOUT.
        /// </summary>
        public void SearchSys()
        {
            #region 更新SearchScreenlist //赋值对象发生改变

            var m = UdpScreenSearcher.GetInstance(OnSearched);
            m.Start();

            m.RequestOnlySysSearch();

            #endregion
        }

        #endregion

        #region Connect
        public void ConnectScreen(ScreenProtoModel model)
        {
            ConnectSingleScreen(model);
        }
        /// <summary>
        /// Null entries are skipped. Each screen goes through ConnectSingleScreen in turn, and
        /// results arrive later through OnConnected.
        /// </summary>
        public void ConnectScreen(ICollection<ScreenProtoModel> screenList)
        {
            foreach (var item in screenList)
            {
                if (item == null)
                    continue;
                ConnectSingleScreen(item);

            }
        }
        /// <summary>
        /// Screens already in LOGIN are left alone. A silent screen proceeds even with a null
        /// password and never has its OperateStatus changed here. Example: a visible screen with
        /// Passwd null stops with the empty-password message, while the same screen with IsSilence
        /// true goes on to connect.
        /// </summary>
        private void ConnectSingleScreen(ScreenProtoModel screen)
        {
            if (screen.State != ScreenStateEnum.LOGIN)
            {
                // 如果密碼為空，且sp不是silence。 則信息為空
                if (screen.Passwd == null && !screen.IsSilence)
                {
                    screen.OperateStatus = ResourceDictionaryManager.GetResource("SM_Info_EmptyPW");
                    return;
                }

                // 将OperateStatus 改为Connecting
                if (!screen.IsSilence)
                    screen.OperateStatus = ResourceDictionaryManager.GetResource("SM_Info_Connecting");

                // 开登陆线程

                if (screen.TerminalEntrancePortHttps == 16674)
                {
                    // Screens on HTTPS port 16674 skip the ConnectHelper step: a successful
                    // connect result is built here and login starts at once through OnConnected.
                    OnConnected(new CommonSetResult(screen.Sn, true));
                }
                else
                {
                    // Other screens open the connection through ConnectHelper, which reports to
                    // OnConnected.
                    var helper = new ConnectHelper();
                    helper.ConnectBiz(screen, OnConnected);
                }

            }
        }

        /// <summary>
        /// Installed as GatewayHttpRequest.CheckTokenValid. Without a token the result is (false,
        /// null). For port 16674 it probes a memory-monitor endpoint, where any reply, including an
        /// error, counts as reachable except error code 39. For any other port isSuccess is never
        /// set, so the result is (false, null). A positive answer also needs a non-empty LoginRet,
        /// which is returned as the second item.
        /// </summary>
        public async Task<Tuple<bool, string>> CheckLoginValid(string ip)
        {
            var screen = ScreenProtoStore.GetInstance().GetScreenByIp(ip);
            if (string.IsNullOrEmpty(screen?.token))
            {
                return new Tuple<bool, string>(false,null);
            }
            bool isSuccess = false;
            if (screen.TerminalEntrancePortHttps == 16674)
            {
                await GatewayHttpRequest.HttpGetRequestAsync("/terminal/core/v1/monitor/storage/memory", ip, screen.TerminalEntrancePortHttps,
                                                    screen.token, (string o, int code) =>
                                                    {
                                                        isSuccess = true;
                                                    },
                                                    (object description, int errorCode) =>
                                                    {
                                                        isSuccess = true;
                                                        //token无效
                                                        if (errorCode == 39)
                                                        {
                                                            isSuccess = false;
                                                        }
                                                    });
            }
            if (isSuccess && !string.IsNullOrEmpty(screen.LoginRet))
            {
                return new Tuple<bool, string>(true , screen.LoginRet);
            }
            return new Tuple<bool, string>(false, null);
        }

        /// <summary>
        /// Installed as GatewayHttpRequest.TryLoginInAction. It logs in again with the stored
        /// password even when the screen is already in LOGIN (tryLogin is true), and hands the
        /// fresh token to retAction only on full success; an unknown IP or a failed login never
        /// calls retAction.
        /// </summary>
        public void TryLoginScreenWithPW(string ip , Action<string> retAction)
        {
            var model = ScreenProtoStore.GetInstance().GetScreenByIp(ip);
            if (model != null)
            {
                ConnectScreenWithPW(model, model.Passwd,
                    (sn, result, remainTime, description, encryptCode) =>
                    {
                        // Remove before Add keeps one encrypt code per Sn, replacing any earlier
                        // value; a blank code leaves the stored one in place.
                        if (!string.IsNullOrWhiteSpace(encryptCode))
                        {
                            GlobalVariable.ECodeDic.Remove(sn);
                            GlobalVariable.ECodeDic.Add(sn, encryptCode);
                        }

                        if (result == ConnectFailedResultEnum.AllSuccess)
                        {
                            var Tele = ScreenProtoStore.GetInstance().GetScreen(sn);
                            retAction.Invoke(Tele.token);
                        }
                        else
                        {
                            Console.WriteLine("再次请求token 失败");
                        }
                    }, true);
            }
        }

        /// <summary>
        /// Runs only for screens not in LOGIN unless tryLogin is set. Port 16674 screens go
        /// straight to LoginBiz; the others first open a TCP connection and log in only if it
        /// succeeds. ret receives the Sn, the result kind, a remaining time, a description and an
        /// encrypt code.
        /// </summary>
        public void ConnectScreenWithPW(ScreenProtoModel screen, string pw,
            Action<string, ConnectFailedResultEnum, int, string, string> ret , bool tryLogin = false)
        {

            if (screen.State != ScreenStateEnum.LOGIN || tryLogin)
            {
                if (screen.TerminalEntrancePortHttps == 16674)
                {
                    LoginBiz(screen.Sn, ret);
                }
                else
                {
                    var helper = new ConnectHelper();
                    helper.ConnectBiz(screen, result =>
                    {
                        FileManager.WriteToLog(" helper.ConnectBiz");
                        Thread.Sleep(100);
                        if (result.IsSuccess)
                        {
                            LoginBiz(result.SN, ret);
                        }
                        else
                        {
                            // A failed connection is logged, and ret hears ConnectFailed only
                            // while the screen is still in the store.
                            FileManager.WriteToFileAppend(DataUtil.SearchLogPath, result.SN + " TCP连接失败 " + result.Description);
                            var model = ScreenProtoStore.GetInstance().GetScreen(result.SN);
                            if (model != null)
                            {
                                ret?.Invoke(result.SN, ConnectFailedResultEnum.ConnectFailed, 0, "", "");
                            }
                        }
                    }
                    );
                }

            }
        }

        /// <summary>
        /// Logs in the stored model for sn with LoginHelper; the last argument is false here and
        /// true in OnConnected. On success, state handling, the caller's callback and the success
        /// report run in that order on a pool thread, awaited inside the callback. Failures map to
        /// one result in priority order: password error, then a positive RemainTime, then already
        /// logged in, else Unknow. Only the Unknow case also sends a failure report.
        /// </summary>
        private void LoginBiz(string sn, Action<string, ConnectFailedResultEnum, int, string, string> ret)
        {
            FileManager.WriteToFileAppend(DataUtil.SearchLogPath, sn + " TCP连接成功");
            var helper = new LoginHelper();
            var model = ScreenProtoStore.GetInstance().GetScreen(sn);
            helper.LoginBiz(model, async (loginRet, isPWError) =>
            {
                var retScreen = ScreenProtoStore.GetInstance().GetScreen(loginRet.SN);
                // Login results for a screen that has left the store in the meantime are dropped
                // without calling ret.
                if (retScreen == null)
                    return;
                if (loginRet.IsSuccess)
                {
                    FileManager.WriteToFileAppend(DataUtil.SearchLogPath, sn + " 登录成功");
                    var task = Task.Run(() =>
                    {
                        HandleLoginSuc(retScreen);
                        ret?.Invoke(loginRet.SN, ConnectFailedResultEnum.AllSuccess, 0, loginRet.Description, loginRet.EncryptCode);
                        LoginSuccessReport(retScreen);
                    });
                    await task;
                }
                else
                {
                    FileManager.WriteToFileAppend(DataUtil.SearchLogPath, sn + " 登录失败 " + loginRet.EncryptCode + " " + loginRet.Description);
                    if (isPWError)
                    {
                        // A wrong password clears the stored one and persists that, so the next
                        // ConnectSingleScreen of a visible screen stops at the empty-password
                        // check.
                        retScreen.Passwd = null;
                        retScreen.Save2DB();
                        ret?.Invoke(loginRet.SN, ConnectFailedResultEnum.PWError, 0, loginRet.Description, loginRet.EncryptCode);
                        return;
                    }

                    if (loginRet.RemainTime > 0)
                    {
                        ret?.Invoke(loginRet.SN, ConnectFailedResultEnum.LoginInRemainTime, loginRet.RemainTime, loginRet.Description, loginRet.EncryptCode);
                        return;
                    }

                    if (loginRet.IsLogined)
                    {
                        ret?.Invoke(loginRet.SN, ConnectFailedResultEnum.AlreadyLogined, 0, loginRet.Description, loginRet.EncryptCode);
                        return;
                    }
                    ret?.Invoke(loginRet.SN, ConnectFailedResultEnum.Unknow, 0, loginRet.Description, loginRet.EncryptCode);
                    LoginFailReprort(retScreen, loginRet.Description);
                }
            }, false);
        }
        #endregion

        #region Logout
        /// <summary>
        /// Wraps the store entry for sn in a one-item list for the collection overload.
        /// </summary>
        public void LogoutScreen(string sn)
        {
            List<ScreenProtoModel> models = new List<ScreenProtoModel>();
            models.Add(ScreenProtoStore.GetInstance().GetScreen(sn));
            LogoutScreen(models);
        }
        public void LogoutScreen(ScreenProtoModel model)
        {
            List<ScreenProtoModel> models = new List<ScreenProtoModel>();
            models.Add(model);
            LogoutScreen(models);
        }
        /// <summary>
        /// Only screens in LOGIN are handled. The token and login reply are cleared on the store
        /// entry first, and the screen is marked as logged out by the user. Port 16674 screens are
        /// not contacted at all; the others are logged out synchronously through LoginManager, and
        /// the outcome is reported.
        /// </summary>
        public void LogoutScreen(ICollection<ScreenProtoModel> screenList)
        {
            foreach (var scr in screenList)
            {
                if (scr.State == ScreenStateEnum.LOGIN)
                {
                    var t = ScreenProtoStore.GetInstance().GetScreen(scr.Sn);
                    if (t != null)
                    {
                        t.token = "";
                        t.LoginRet = "";
                    }

                    // HandleLoginSuc sets this back to false on the next successful login.
                    scr.IsUserLogout = true;
                    scr.OperateStatus = ResourceDictionaryManager.GetResource("SM_Info_Logouting");
                    LoginManager loginManager = new LoginManager();
                    if (scr.TerminalEntrancePortHttps == 16674)
                    {
                        // No logout request is sent for these screens; the state drops to
                        // CONNECTING rather than LOGOUT.
                        ScreenProtoStore.GetInstance().ChangeScreenState(scr.Sn, ScreenStateEnum.CONNECTING);
                        scr.OperateStatus = "";
                    }
                    else
                    {
                        bool isLogoutSucess = loginManager.Logout(scr.Sn, LoginType.TELE);
                        if (isLogoutSucess)
                        {
                            scr.OperateStatus = "";
                            ScreenMgReport(scr.Sn, "Express断开终端连接", true);
                        }
                        else
                        {
                            scr.OperateStatus = ResourceDictionaryManager.GetResource("SM_Info_LogoutFailed");
                            ScreenMgReport(scr.Sn, "Express断开终端连接", false, scr.OperateStatus);
                        }
                    }
                   
                }
            }
        }
        #endregion

        #region Delete
        public void DelteScreen(ScreenProtoModel model)
        {
            List<ScreenProtoModel> models = new List<ScreenProtoModel>();
            models.Add(model);
            DelteScreen(models);
        }
        /// <summary>
        /// The selection is copied before the dialog opens, so the confirmation callback iterates
        /// this snapshot and not the caller's collection. Only the callback value "1" deletes. The
        /// screen count is refreshed afterwards on the WPF dispatcher.
        /// </summary>
        public void DelteScreen(ICollection<ScreenProtoModel> list)
        {
            ICollection<ScreenProtoModel> temp = new List<ScreenProtoModel>();
            foreach (var scr in list)
            {
                temp.Add(scr);
            }
            DialogWindow win = new DialogWindow();
            var vm = win.DataContext as DialogBoxViewModel;
            string content = ResourceDictionaryManager.GetResource("ConfirmToDelete");
            vm.SetDialogType(DialogTypeEnum.NoneHand, content);
            vm.Callback = (res) =>
            {
                if (res == "1")
                {
                    foreach (var scr in temp)
                    {                        
                        // Only screens that are not logged in (found or offline) are removed;
                        // selected screens that are connected or connecting stay in the store.
                        if (scr.State == ScreenStateEnum.LOGOUT || scr.State == ScreenStateEnum.OFFLINE)
                        {
                            ScreenProtoStore.GetInstance().Remove(scr.Sn);

                        }                        
                    }
                    // 在UI线程上进行
                    Application.Current.Dispatcher.InvokeAsync(() =>
                    {
                        ScreenProtoStore.GetInstance().CountScreen();
                    });
                }
            };
            // ShowDialog is modal and blocks this call until the dialog closes.
            win.ShowDialog();
        }
        #endregion

        #region Rename
        /// <summary>
        /// Target Sn and new alias of the pending Rename, read by its callbacks.
        /// </summary>
        private string _newAlias;
        private string _sn;
        private Action<string> renameObserver;
        /// <summary>
        /// Takes two round trips. It first reads the screen's user info; OnGetScreenUserInfoSuccess
        /// then writes it back with only AliasName changed. Success updates and saves the local
        /// alias, reports, and shows a message. Either failure sends the RenameFail text to the
        /// observer, which is called only on failure.
        /// </summary>
        public void Rename(string sn, string alias, Action<string> observer)
        {
            _sn = sn;
            _newAlias = alias;
            renameObserver = observer;

            ScreenProperties screenProperties = new Evtavo.Platform.DAL.Player.Access.ScreenProperties.ScreenProperties();
            var model = ScreenProtoStore.GetInstance().GetScreen(_sn);
            screenProperties.GetScreenUserInfo(model.Sn, OnGetScreenUserInfoSuccess, OnGetScreenUserInfoError,
                                               model.Ip, model.TerminalEntrancePortHttps, model.token);
        }
        /// <summary>
        /// Every other user-info field is sent back exactly as it was read; only the alias is
        /// replaced.
        /// </summary>
        private void OnGetScreenUserInfoSuccess(ResultInfo<ScreenUserInfo> userInfo)
        {
            ScreenProperties screenProperties = new Evtavo.Platform.DAL.Player.Access.ScreenProperties.ScreenProperties();
            userInfo.t.AliasName = _newAlias;
            var model = ScreenProtoStore.GetInstance().GetScreen(_sn);
            screenProperties.ModifyScreenUserInfo(model.Sn, userInfo.t, OnRenameSuccess, OnRenameFail,
                                                  model.Ip, model.TerminalEntrancePortHttps, model.token);
            
        }

        private void OnGetScreenUserInfoError(ResultInfo<Object> res)
        {
            var str = ResourceDictionaryManager.GetResource("RenameFail");
            renameObserver.Invoke(str);
        }

        /// <summary>
        /// The model is looked up by the Sn in the reply, not by _sn.
        /// </summary>
        private void OnRenameSuccess(ResultInfo<Object> res)
        {
            var model = ScreenProtoStore.GetInstance().GetScreen(res.Sn);
            
            model.Alias = _newAlias;
            model.Save2DB();
            ScreenMgReport(res.Sn, "Express重命名终端", true);
            WaitingBox.ShowResource("RenameSuccess");
        }

        /// <summary>
        /// Writes the screen's row by Sn through the generic DAL; used after a password change in
        /// place of Save2DB.
        /// </summary>
        private void UpdateDBModel (ScreenProto screen)
        {
            var dal = DALGeneral<ScreenProto>.GetInstance();
            dal.UpdateBySn(screen);
        }

        private void OnRenameFail(ResultInfo<Object> res)
        {
            ScreenMgReport(res.Sn, "Express重命名终端", false, res.Description);
            var str = ResourceDictionaryManager.GetResource("RenameFail");
            renameObserver.Invoke(str);
        }
        #endregion

        #region changePassword
        /// <summary>
        /// New password and observer of the pending ChangePassword, read by its callbacks.
        /// </summary>
        private string _newPassword;
        private Action<string, bool> _changePasswordObserver;
        /// <summary>
        /// Sends the stored current password together with the new one to the screen. Either way,
        /// the observer gets a localized message and a success flag.
        /// </summary>
        public void ChangePassword(ScreenProtoModel model, string newPassword, Action<string, bool> observer)
        {
            _model = model;
            _newPassword = newPassword;
            _changePasswordObserver = observer;
            DAL.Player.Access.ScreenProperties.ScreenProperties screenProperties = new ScreenProperties();
            screenProperties.ModifyScreenPassword(model.Sn, model.User, model.Passwd, newPassword,
                                                  OnChangePasswordSuccess, OnChangePasswordError, model.Ip,
                                                  model.TerminalEntrancePortHttps,model.token);
        }
        private void OnChangePasswordSuccess(ResultInfo<Object> res)
        {
            // The stored password is cleared, not replaced. The next connection of a visible
            // screen therefore stops at the empty-password check until a new password is entered.
            _model.Passwd = null;
            UpdateDBModel(_model);
            ScreenMgReport(res.Sn, "Express修改终端密码", true);
            var des = ResourceDictionaryManager.GetResource("PasswordChangedSuccess");
            _changePasswordObserver.Invoke(des, true);
        }
        private void OnChangePasswordError(ResultInfo<Object> res)
        {
            ScreenMgReport(res.Sn, "Express修改终端密码", false, res.Description);
            var des = ResourceDictionaryManager.GetResource("PasswordChangedFail");
            _changePasswordObserver.Invoke(des, false);
        }
        #endregion

        #region 忘记密码
        public void ForgetPW(ScreenProtoModel model)
        {
            List<ScreenProtoModel> models = new List<ScreenProtoModel>();
            models.Add(model);
            ForgetPW(models);
        }
        /// <summary>
        /// For each screen, the stored password is cleared and saved before logging out. A success
        /// report is sent for every screen, whatever the logout does.
        /// </summary>
        public void ForgetPW(ICollection<ScreenProtoModel> list)
        {
            foreach (var scr in list)
            {
                scr.Passwd = null;
                scr.Save2DB();
                LogoutScreen(scr);
                ScreenMgReport(scr.Sn, "Express忘记终端密码", true);
            }
        }
        #endregion


        #region private functions
        /// <summary>
        /// Callback for ConnectHelper and for the port-16674 shortcut. After a 100 ms pause it
        /// looks the screen up again by Sn. On success it logs in through LoginHelper with OnLogin
        /// as the callback. On failure it clears IsLogging and, for visible screens, shows the
        /// connection-error text.
        /// </summary>
        private void OnConnected(CommonSetResult result)
        {
            Thread.Sleep(100);
            var ScreenPS = ScreenProtoStore.GetInstance().GetScreen(result.SN);
            if (result.IsSuccess)
            {
                LoginHelper lh = new LoginHelper();
                FileManager.WriteToFileAppend(DataUtil.SearchLogPath, $"{ScreenPS?.Sn} {ScreenPS?.TerminalEntrancePortHttps} OnConnected Success");
                // 调用login
                lh.LoginBiz(ScreenPS, OnLogin, true);
            }
            else
            {
                // 连接失败
                FileManager.WriteToFileAppend(DataUtil.SearchLogPath, $"{ScreenPS?.Sn} {ScreenPS?.TerminalEntrancePortHttps} OnConnected Fail");
                if (ScreenPS != null)
                {
                    ScreenPS.IsLogging = false;
                    if (!ScreenPS.IsSilence)
                        ScreenPS.OperateStatus = ResourceDictionaryManager.GetResource("SM_Info_BizConnectError");
                }
            }
        }

        /// <summary>
        /// The lookup runs on the callback thread; everything else runs on a new task. Success runs
        /// HandleLoginSuc and the success report. A password error clears the stored password and
        /// returns early, and a silent screen's other failures also return early.
        /// </summary>
        private void OnLogin(CommonSetResult result, bool isPasswordError)
        {
            var model = ScreenProtoStore.GetInstance().GetScreen(result.SN);

            // 把后面的操作，全丢进线程里
            Task.Factory.StartNew(() =>
            {
                if (model == null)
                {
                    return;
                }
                if (result.IsSuccess)
                {
                    HandleLoginSuc(model);

                    LoginSuccessReport(model);
                    FileManager.WriteToFileAppend(DataUtil.SearchLogPath, model.Sn + " OnLogin success end");
                }
                else
                {
                    FileManager.WriteToFileAppend(DataUtil.SearchLogPath, model.Sn + " OnLogin fail " + result.EncryptCode);
                    FileManager.WriteToFileAppend(DataUtil.ExeFailLogPath, model.Sn + " OnLogin fail " + result.EncryptCode + " " + result.Description);
                    model.IsLogging = false;

                    if (isPasswordError)
                    {
                        ClearPassword(model.Sn);
                        if (!model.IsSilence)
                        {
                            model.OperateStatus = ResourceDictionaryManager.GetResource("LoginFailed");
                        }
                        return;
                    }
                    if (model.IsSilence)
                        return;
                    model.OperateStatus = result.Description;
                }
                // Reached only after a success or a visible non-password failure; the other paths
                // returned above and keep IsSilence as it was.
                model.IsSilence = false;
            });
        }
        #endregion



        /// <summary>
        /// Sends one express_terminal_management event for a screen still in the store; an unknown
        /// Sn sends nothing. The product name is empty when ProductName is null, "Vplayer" when it
        /// contains "VPlayer", and "Tplayer" otherwise. Callers here pass a reason only on failure.
        /// </summary>
        public void ScreenMgReport(string sn, string mgType, bool isSuccess, string reason = null)
        {
            var model = ScreenProtoStore.GetInstance().GetScreen(sn);
            if (model == null)
                return;
            
            string isError = "失败";
            if (isSuccess)
                isError = "成功";
            var productName = "Tplayer";
            if (model.ProductName == null)
                productName = "";
            else if (model.ProductName.Contains("VPlayer"))
                productName = "Vplayer";
            {
                var data = new
                {
                    Platform = GlobalVariable.Platform_Type,
                    AppName = GlobalVariable.App_Name,
                    MacList = GlobalVariable.MacList,
                    IPAddress = GlobalVariable.LocalIp,
                    Os = GlobalVariable.OsName,
                    ExpressVersion = GlobalVariable.ExpressVersion,
                    ChangeType = GlobalVariable.ExpressWorkMode,
                    TerminalControlType = mgType,
                    ProductName = productName,
                    Result = isError,
                    ErrorInfo = reason,
                    Sn = model.Sn
                };
                GrowingIOHelper.SendMessageBySCNew("express_terminal_management", data);
            }   
        }

        /// <summary>
        /// Empty callbacks passed to both terminal-info requests in LoginSuccessReport; the results
        /// are read from the filled objects instead.
        /// </summary>
        private void OnGetFVResult(bool obj)
        {
        }

        private void OnGetSVResult(bool obj)
        {
        }

        /// <summary>
        /// VPlayer screens get one event built from the model alone. For other screens, a new
        /// thread reads terminal info and reports receiving-card versions in batches, and the
        /// caller returns at once.
        /// </summary>
        private void LoginSuccessReport(ScreenProtoModel model)
        {
            if (model.ProductName != null && model.ProductName.Contains("VPlayer"))
            {
                var data = new
                {
                    Platform = GlobalVariable.Platform_Type,
                    AppName = GlobalVariable.App_Name,
                    MacList = GlobalVariable.MacList,
                    IPAddress = GlobalVariable.LocalIp,
                    Os = GlobalVariable.OsName,
                    ExpressVersion = GlobalVariable.ExpressVersion,
                    ChangeType = GlobalVariable.ExpressWorkMode,
                    TerminalControlType = "Express连接终端",
                    NetworkType = "",
                    TerminalName = model.Alias,
                    ProductName = "Vplayer",
                    IP = model.Ip,
                    Height = (int)model.Height,
                    Width = (int)model.Width,
                    Result = "成功",
                    Sn = model.Sn,
                };
                GrowingIOHelper.SendMessageBySCNew("express_connect_terminal", data);
                return;
            }
            else
            {
                new Thread(new ThreadStart(() =>
                {
                    TerminalBLLInfo terminalInfo = new TerminalBLLInfo();
                    TerminalInfoExtr terminalInfoExtr = new TerminalInfoExtr();
                    terminalInfo.Sn = model.Sn;
                    terminalInfoExtr.Sn = model.Sn;

                    Evtavo.Platform.BLL.Screen.ScreenCtrl.TerminalInfo.TerminalInfoBLL tib = new Evtavo.Platform.BLL.Screen.ScreenCtrl.TerminalInfo.TerminalInfoBLL();
                    // Terminal info is queried only while the Sn is not yet in
                    // DataUtil.SingleOperationOfEquipment. Later logins of the same Sn report from
                    // the freshly created, unfilled objects.
                    if (!DataUtil.SingleOperationOfEquipment.Contains(model.Sn))
                    {
                        DataUtil.SingleOperationOfEquipment.Add(model.Sn);
                        // The code after these calls reads terminalInfo and terminalInfoExtr
                        // directly, so it expects them to be filled when the calls return.
                        tib.GetTerminalInfo(terminalInfo, OnGetSVResult, OnGetFVResult);
                        tib.GetTerminalInfoExt(terminalInfoExtr, OnGetSVResult, OnGetFVResult);
                    }
                    if (terminalInfoExtr.RcFpgaVersion != null && terminalInfoExtr.RcFpgaVersion.Count > 0)
                    {
                        List<string> fpgaVersionList = new List<string>();
                        List<string> mcuVersionList = new List<string>();
                        long timeStamp = GlobalVariable.TimeStamp;
                        for (int i = 0; i < terminalInfoExtr.RcFpgaVersion.Count; i++)
                        {
                            fpgaVersionList.Add(terminalInfoExtr.RcFpgaVersion[i]);
                            // RcMcuVersion is read at the same index, so it needs at least as many
                            // entries as RcFpgaVersion.
                            mcuVersionList.Add(terminalInfoExtr.RcMcuVersion[i]);
                            // A batch is sent once 20 entries have gathered or the last entry is
                            // reached. For example, 45 versions produce events after indexes 19,
                            // 39 and 44, carrying 20, 20 and 5 entries, all with one shared
                            // timeStamp.
                            if (i == terminalInfoExtr.RcFpgaVersion.Count - 1 || fpgaVersionList.Count == 20)
                            {
                                var data = new
                                {
                                    Platform = GlobalVariable.Platform_Type,
                                    AppName = GlobalVariable.App_Name,
                                    MacList = GlobalVariable.MacList,
                                    IPAddress = GlobalVariable.LocalIp,
                                    Os = GlobalVariable.OsName,
                                    ExpressVersion = GlobalVariable.ExpressVersion,
                                    ChangeType = GlobalVariable.ExpressWorkMode,
                                    DeviceModelId = model.ModuleId.ToString(),
                                    TerminalControlType = "Express连接终端",
                                    NetworkType = terminalInfoExtr.networkType,
                                    TerminalName = model.Alias,
                                    ProductName = "Tplayer",
                                    IP = model.Ip,
                                    Height = (int)model.Height,
                                    Width = (int)model.Width,
                                    Result = "成功",
                                    Sn = model.Sn,
                                    //跟随预留包一起上报的数据
                                    SystemVersion = terminalInfo.SystemVersion,
                                    TerminalProductName = terminalInfo.ProductName,
                                    SoftwareVersion = terminalInfo.SoftwareVersion,
                                    FpgaVersion = terminalInfo.FpgaVersion,
                                    McuVersion = DataUtil.ListToString(mcuVersionList),
                                    ControlCardFpga = DataUtil.ListToString(fpgaVersionList)
                                };
                                GrowingIOHelper.SendMessageBySCNew("express_connect_terminal", data, true, timeStamp);
                                fpgaVersionList.Clear();
                                mcuVersionList.Clear();
                            }
                        }
                    }
                    else
                    {
                        // Without receiving-card versions, a single event is sent with empty MCU
                        // and FPGA lists, the flag false and time stamp 0.
                        var data = new
                        {
                            Platform = GlobalVariable.Platform_Type,
                            AppName = GlobalVariable.App_Name,
                            MacList = GlobalVariable.MacList,
                            IPAddress = GlobalVariable.LocalIp,
                            Os = GlobalVariable.OsName,
                            ExpressVersion = GlobalVariable.ExpressVersion,
                            ChangeType = GlobalVariable.ExpressWorkMode,
                            TerminalControlType = "Express连接终端",
                            NetworkType = terminalInfoExtr.networkType,
                            TerminalName = model.Alias,
                            ProductName = "Tplayer",
                            IP = model.Ip,
                            Height = (int)model.Height,
                            Width = (int)model.Width,
                            Result = "成功",
                            DeviceModelId = model.ModuleId.ToString(),
                            Sn = model.Sn,
                            //跟随预留包一起上报的数据
                            SystemVersion = terminalInfo.SystemVersion,
                            TerminalProductName = terminalInfo.ProductName,
                            SoftwareVersion = terminalInfo.SoftwareVersion,
                            FpgaVersion = terminalInfo.FpgaVersion,
                            McuVersion = "",
                            ControlCardFpga = ""
                        };
                        GrowingIOHelper.SendMessageBySCNew("express_connect_terminal", data, false, 0);
                    }
                })).Start();
            }
        }
        /// <summary>
        /// Called only for the Unknow failure case in LoginBiz. Unlike ScreenMgReport, a null
        /// ProductName also yields "Tplayer" here.
        /// </summary>
        private void LoginFailReprort(ScreenProtoModel model, string reason)
        {
            string productName = "Tplayer";
            if (model.ProductName != null && model.ProductName.Contains("VPlayer"))
            {
                productName = "Vplayer";
            }
            var data = new
            {
                Platform = GlobalVariable.Platform_Type,
                AppName = GlobalVariable.App_Name,
                MacList = GlobalVariable.MacList,
                IPAddress = GlobalVariable.LocalIp,
                Os = GlobalVariable.OsName,
                ExpressVersion = GlobalVariable.ExpressVersion,
                ChangeType = GlobalVariable.ExpressWorkMode,
                TerminalControlType = "Express连接终端",
                NetworkType = "",
                TerminalName = model.Alias,
                ProductName = productName,
                IP = model.Ip,
                Height = (int)model.Height,
                Width = (int)model.Width,
                Result = "失败",
                Sn = model.Sn,
                ErrorInfo = reason
            };
            GrowingIOHelper.SendMessageBySCNew("express_connect_terminal", data);
        }

        /// <summary>
        /// Guards lookup and insert in ConfigFileManager.SFConfigs.SFConfigItemList, since
        /// ReadFConfigInfo runs on a pool thread after each login.
        /// </summary>
        private object SFConfigItemListLock = new object();

        /// <summary>
        /// 获取功能配置
        /// </summary>
        /// <param name="sn"></param>
        private void ReadFConfigInfo(string sn)
        {
            // Runs on a background task from HandleLoginSuc and blocks that task until the Result
            // callback has raised Flag. Results 1 and 2 store a copy of the function
            // configuration: a non-null copy is saved as the screen's FunctionConfig JSON, and the
            // list entry for sn is replaced or added. A null copy still puts an empty
            // SupportedFunctionConfig in the list but not in the database. Result 0 stores
            // nothing.
            FileManager.WriteToFileAppend(DataUtil.SearchLogPath, $"{sn} ReadFConfigInfo start");

            int Flag = 0;
            Evtavo.Platform.BLL.Screen.ScreenCtrl.FunctionConfig fc = new Evtavo.Platform.BLL.Screen.ScreenCtrl.FunctionConfig();
            fc.Result += ((res) =>
            {
                FileManager.WriteToFileAppend(DataUtil.SearchLogPath, $"{sn} ReadFConfigInfo end {res}");
                OnlineUpgradeBLL obll = new OnlineUpgradeBLL();

                switch (res)
                {
                    case 1:
                    case 2:
                        {
                            lock (SFConfigItemListLock)
                            {
                                SupportedFunctionConfig scf = JsonConvert.iJsonConvert.CopyObject<SupportedFunctionConfig>(fc.SFConfig);
                                if (scf == null)
                                {
                                    scf = new SupportedFunctionConfig();
                                }
                                else
                                {
                                    ScreenProtoModel spm = ScreenProtoStore.GetInstance().GetScreen(sn);
                                    spm.FunctionConfig = JsonConvert.iJsonConvert.SerializeObject(scf);
                                    spm.Save2DB();
                                }
                                SFConfigItem tempItem = ConfigFileManager.SFConfigs.SFConfigItemList.FirstOrDefault(x => x.Sn == sn);
                                if (tempItem != null)
                                {
                                    tempItem.SFConfig = scf;
                                }
                                else
                                {
                                    ConfigFileManager.SFConfigs.SFConfigItemList.Add(new SFConfigItem() { Sn = sn, SFConfig = scf });
                                }
                            }
                        }
                        break;
                    case 0:
                        break;
                }
                // Flag rises for every result value, including ones not listed in the switch, so
                // the waiting thread is released whatever the outcome.
                Flag++;
            });
            fc.GetFunctionConfig(sn, 10300);

            // Flag is a captured local, so the callback above and this wait share it through ref.
            WaitForFlag.WaitForSomeFlag(1, ref Flag);
        }

        /// <summary>
        /// 创建一个ScreenProto，返回给调用的对象。
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        private ScreenProto createNewScreen(SearchResult result)
        {
            // New entries start in LOGOUT with the default user-name and password literals.
            return new ScreenProto(result, "admin", "123456", ScreenStateEnum.LOGOUT);
        }

        /// <summary>
        /// 使用UDP结果更新Tele信息
        /// </summary>
        /// <param name="sp"></param>
        /// <param name="result"></param>
        private void UpdateScreenByUDPResult(ScreenProtoModel sp, SearchResult result)
        {
            // Refreshes only network, display, identity, port and privacy fields; login state,
            // password, token and silence flags are left as they are. The Privacy value sets both
            // IsSysPrivacy and IsPrivacy.
            sp.Ip = result.IpAddress;
            sp.Width = result.ScreenWidth;
            sp.Height = result.ScreenHeight;
            sp.Alias = result.ScreenAliasName;
            sp.Key = result.Key;
            sp.ProductName = result.ProductName;
            sp.Platform = result.Platform;
            sp.TerminalEntrancePortHttps = result.TerminalEntrancePortHttps;
            sp.TerminalEntrancePortWebSocket = result.TerminalEntrancePortWebSocket;
            sp.IsSysPrivacy = result.Privacy;

            sp.SysSetPort = result.SyssetTcpPort;
            sp.IsPrivacy = result.Privacy;

            sp.BusinessPort = result.TcpPort;

            sp.HasUserLogined = result.HasUserLogined;
        }


        #region Sessions管理
        /// <summary>
        /// Closes every session of the TELE login type; ClearSysSession does the same for SYS.
        /// </summary>
        public void ClearBizSession()
        {
            var sm = CommonUtils.FetchSessionManagerBy("", LoginType.TELE);
            sm.CloseAll();
        }

        public void ClearSysSession()
        {
            var sm = CommonUtils.FetchSessionManagerBy("", LoginType.SYS);
            sm.CloseAll();
        }
        #endregion

        /// <summary>
        /// Log file to which CheckCanUG appends its online-upgrade decisions.
        /// </summary>
        private string UpgradeLogPath = Path.Combine(ConfigFileManager.LogFilePath, "UpgradeLog.txt");

        /// <summary>
        /// Serializes CheckCanUG calls on this instance.
        /// </summary>
        private object _checkLock = new object();

        /// <summary>
        /// Sets the upgrade flag for one check kind, online or local. A "CTM" marker in either
        /// version blocks all upgrades. A package version that passes CheckIsPkgOver300 also needs
        /// CheckIsPkgOver214 on the system version; otherwise only CanUGOnline is cleared. When the
        /// screen's function config supports package verification, the flag is set later by the
        /// VerifyPackage callbacks; otherwise it is set to true at once.
        /// </summary>
        private void CheckCanUG(ScreenProtoModel model, string jsonStr, bool isOnlineCheck)
        {
            lock (_checkLock)
            {
                //当设备为隐藏版本的时候不允许升级
                if (model.SysVersion.IndexOf("CTM") != -1 ||
                    model.SoftVersion.IndexOf("CTM") != -1)
                {
                    model.CanUG = false;
                    model.CanUGLocal = false;
                    model.CanUGOnline = false;
                    return;
                }
                if (model.PkgVersionCode != null)
                {
                    if (OnlineUpgradeBLL.CheckIsPkgOver300(model.PkgVersionCode, model.ProductName))
                    {
                        if (OnlineUpgradeBLL.CheckIsPkgOver214(model.SysVersion, model.ProductName))
                        {
                            //直接走升级流程
                        }
                        else
                        {
                            model.CanUGOnline = false; 
                            return;
                        }
                    }
                }
                // Needs an SFConfigItemList entry for this Sn, which ReadFConfigInfo adds after
                // login; First throws InvalidOperationException when there is none.
                var cc = ConfigFileManager.SFConfigs.SFConfigItemList.Where(x => x.Sn == model.Sn).First();
                if (cc != null && cc.SFConfig.ConfigInfo.UGConfig != null && cc.SFConfig.ConfigInfo.UGConfig.IsSupportCheckValid)
                {
                    UpgradeManger ugMgr = new UpgradeManger();

                    // VerifyPackage answers through callbacks; each callback sets only the flag
                    // for this check kind.
                    ugMgr.VerifyPackage(model.Sn, false, jsonStr,
                        //成功的回调
                        (ResultInfo<Object> res) =>
                        {
                            if (isOnlineCheck)
                            {
                                FileManager.WriteToFileAppend(UpgradeLogPath, "线上升级 终端返回可以升级 传参：" + jsonStr);
                                model.CanUGOnline = true;
                            }
                            else
                                model.CanUGLocal = true;
                        },
                        //失败的回调
                        (ResultInfo<Object> res) =>
                        {
                            if (isOnlineCheck)
                                model.CanUGOnline = false;
                            else
                                model.CanUGLocal = false;
                        }, null, model.Ip, model.TerminalEntrancePortHttps, model.token);
                }
                else
                {
                    if (isOnlineCheck)
                    {
                        FileManager.WriteToFileAppend(UpgradeLogPath, "线上升级 能力集不匹配");
                        model.CanUGOnline = true;
                    }
                    else
                        model.CanUGLocal = true;
                }
            }
        }

        /// <summary>
        /// 判断是否为弱密码（全部相同字符，或连续递增/递减的数字）
        /// </summary>
        /// <param name="pw"></param>
        /// <returns></returns>
        private bool IsWeakPW(string pw)
        {
            // Null or empty counts as not weak. One repeated character is weak. Otherwise, the
            // password is weak only when every character from the second on is an ASCII digit
            // (bytes 48 to 57) and each byte steps by exactly +1, or each by exactly -1. Examples:
            // "7777" gives true; "4321" has bytes 52, 51, 50, 49, all stepping -1, so true; "1357"
            // steps by 2, so false; "12a4" fails the digit test, so false.
            if (string.IsNullOrEmpty(pw))
            {
                return false;
            }
            string first = pw[0].ToString();
            // Removing every copy of the first character leaves nothing only when all characters
            // are the same.
            string rest = pw.Replace(first, "");
            if (rest.Length == 0)
            {
                return true;
            }
            ASCIIEncoding encoding = new ASCIIEncoding();
            byte[] bytes = encoding.GetBytes(pw);
            for (int i = 1; i < bytes.Length; i++)
            {
                if (bytes[i] <= 47 || bytes[i] >= 58)
                    return false;
            }
            bool isAscending = true;
            bool isDescending = true;
            for (int i = 1; i < bytes.Length; i++)
            {
                if (bytes[i] - bytes[i - 1] != 1)
                    isAscending = false;
            }
            for (int i = 1; i < bytes.Length; i++)
            {
                if (bytes[i] - bytes[i - 1] != -1)
                    isDescending = false;
            }
            return isAscending || isDescending;
        }

        /// <summary>
        /// Shared by ChangeAPPW's callbacks and its waiting caller.
        /// </summary>
        private ManualResetEvent _apMer = new ManualResetEvent(false);
        private bool changeAPResult = false;

        /// <summary>
        /// 修改混合网络配置AP密码
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="newPW"></param>
        public bool ChangeAPPW(string sn, string newPW)
        {
            // Blocks the caller until one of the three callbacks sets _apMer. It reads the current
            // AP configuration and writes it back with only the password replaced. A failed read
            // or a failed write returns false.
            ScreenProtoModel model = ScreenProtoStore.GetInstance().GetScreen(sn);
            NetWorkConfigBLL bll = new NetWorkConfigBLL();
            // Reset before sending, so that a callback that sets the event at once (a synchronous
            // error) is not cleared.
            _apMer.Reset();
            bll.GetAPInfo(sn, (ResultInfo<WifiApDescription> obj) =>
            {
                var newConfig = obj.t;
                newConfig.Password = newPW;

                bll.ModifyAPInfo(sn, newConfig, (ResultInfo<Object> ret) =>
                {
                    changeAPResult = true;
                    _apMer.Set();
                },
                (ResultInfo<Object> ret) =>
                {
                    changeAPResult = false;
                    _apMer.Set();
                });
            },
                (ResultInfo<Object> obj) =>
                {
                    changeAPResult = false;
                    _apMer.Set();
                });

            // WaitOne has no timeout, so this returns only after a callback has run.
            _apMer.WaitOne();

            return changeAPResult;
        }

        /// <summary>
        /// Called after every successful login. It starts two unawaited background tasks, for the
        /// device model id and the function configuration. Then, on the calling thread, it sets the
        /// weak-password flag, clears IsUserLogout, moves the store entry to LOGIN, saves, clears
        /// IsLogging, and requests AP info whose callback sets IsAPWeakPW. An AP read failure is
        /// only logged.
        /// </summary>
        public void HandleLoginSuc (ScreenProtoModel model)
        {
            // 并行获取ModuleId
            Task.Run(()=> {
             
                Evtavo.Platform.BLL.Screen.ScreenCtrl.TerminalInfo.TerminalInfoBLL bll = new Evtavo.Platform.BLL.Screen.ScreenCtrl.TerminalInfo.TerminalInfoBLL();
                bll.GetDeviceModelId(model, out int deviceModelId);
                // A result of -1 leaves the stored ModuleId untouched; the update goes to the
                // store's entry, not to the passed model.
                if (deviceModelId != -1)
                {
                    var psm = ScreenProtoStore.GetInstance().GetScreen(model.Sn);
                    psm.ModuleId = deviceModelId;
                    psm.Save2DB();
                }
            });

            // 并行获取FunctionConfig
            Task.Run(()=> {
                ReadFConfigInfo(model.Sn);
            });

            model.IsConnectWeakPW = IsWeakPW(model.Passwd);
            model.IsUserLogout = false;
            ScreenProtoStore.GetInstance().ChangeScreenState(model, ScreenStateEnum.LOGIN, true);
            model.Save2DB();
            model.IsLogging = false;

            NetWorkConfigBLL netWorkConfigBLL = new NetWorkConfigBLL();
            netWorkConfigBLL.GetAPInfo(model.Sn, (ResultInfo<WifiApDescription> obj) =>
            {
                var config = obj.t;
                model.IsAPWeakPW = IsWeakPW(config.Password);
            },
            (ResultInfo<Object> obj) =>
            {
                FileManager.WriteToFileAppend(DataUtil.SearchLogPath, $"GetAPInfoError {obj?.ErrorCode} {obj?.Description}");
            });
        }

        /// <summary>
        /// Clears and persists the store entry's password; OnLogin calls this after a password
        /// error.
        /// </summary>
        public void ClearPassword(string sn)
        {
            ScreenProtoModel model = ScreenProtoStore.GetInstance().GetScreen(sn);
            model.Passwd = null;
            model.Save2DB();
        }

        /// <summary>
        /// Blocks until WaitForSomeFlag returns. It returns 1 when the wait reports true, -1 when
        /// the error callback has set Flag to 100, and -10 otherwise. The callbacks change the same
        /// captured Flag that the wait reads by ref.
        /// </summary>
        public int RevokeSpots(ScreenProtoModel spm)
        {
            int Flag = 0;
            psm?.RevokeSpots(spm.Sn, (res) =>
            {
                Flag++;
            }, (res) =>
            {
                Flag = 100;
            }, spm.Ip, spm.TerminalEntrancePortHttps, spm.token);

            if (WaitForFlag.WaitForSomeFlag(1, ref Flag))
            {
                return 1;
            }
            else
            {
                if (Flag == 100)
                {
                    return -1;
                }
                else
                {
                    return -10;
                }

            }
        }

        /// <summary>
        /// Uses the same waiting scheme as RevokeSpots. The final Flag is copied to flag (100 after
        /// the error callback). The description is returned only when the wait reports true, and
        /// null otherwise; a success reply without data also yields null.
        /// </summary>
        public InterSolutionDiscription GetSpotsScreen(ScreenProtoModel spm, ref int flag)
        {
            int Flag = 0;
            InterSolutionDiscription isd = null;
            psm?.GetInterSolutionDiscription(spm.Sn, (res) =>
            {
                isd = res?.t;
                Flag++;
            }, (res) =>
            {
                Flag = 100;
            }, spm.Ip, spm.TerminalEntrancePortHttps, spm.token);

            if (WaitForFlag.WaitForSomeFlag(1, ref Flag))
            {
                flag = Flag;
                return isd;
            }
            else
            {
                flag = Flag;
                return null;
            }
        }

        /// <summary>
        /// True only when the wait reports true and a description came back whose status is neither
        /// 2 nor 3. A null description, status 2 or 3, an error, or a failed wait give false. The
        /// pre-set instance is replaced by the reply, so a success without data gives null and
        /// therefore false.
        /// </summary>
        public bool HasSpotsScreen(ScreenProtoModel spm)
        {
            int Flag = 0;
            InterSolutionDiscription isd = new InterSolutionDiscription();
            psm?.GetInterSolutionDiscription(spm.Sn, (res) =>
            {
                isd = res?.t;
                Flag++;
            }, (res) =>
            {
                Flag = 100;
            }, spm.Ip, spm.TerminalEntrancePortHttps, spm.token);

            if (WaitForFlag.WaitForSomeFlag(1, ref Flag))
            {
                if (isd == null)
                {
                    return false;
                }
                else
                {
                    if(isd.status == 3 || isd.status == 2)
                    {
                        return false;
                    }
                    return true;
                }
            }
            else
                return false;
        }
    }
}
