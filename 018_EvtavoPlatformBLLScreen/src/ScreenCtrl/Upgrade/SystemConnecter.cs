/*
 * Connects to a terminal's system-settings service, then logs in, and reports the outcome through
 * CompleteEvent. Connect stores the credentials in instance fields and starts the connection.
 * OnConnect pauses briefly, moves to the UI dispatcher, and then either logs in or closes the
 * session and reports failure. OnLogin marks the stored screen as logged in and saves any returned
 * token before it reports success. The credentials live in fields, so a second Connect on the same
 * instance before the first OnConnect runs replaces the credentials the first login will use.
 */
namespace Evtavo.Platform.BLL.Screen.ScreenCtrl.Upgrade
{
    using System;
    using Evtavo.Platform.DAL.Player.Access.Session;
    using Evtavo.Platform.DAL.Player.Access.Sysset;
    using Evtavo.Platform.Enums;
    using Evtavo.Platform.Global;
    using Evtavo.Platform.Model.Data;

    public class SystemConnecter
    {
        private string _userName;
        private string _password;

        /// <summary>
        /// Enabled状态改变委托
        /// </summary>
        /// <param name="sn">sn</param>
        /// <param name="isSuc">是否成功</param>
        public delegate void Enabledhandler(string sn, bool isSuc, string description);

        /// <summary>
        /// 判断System连接和登录是否完成
        /// </summary>
        public event Enabledhandler CompleteEvent;

        /// <summary>
        /// The screen must already be in ScreenProtoStore under sn; its IP, system-settings port
        /// and privacy flag drive the connection. Leaving userName and password at their empty
        /// defaults makes OnConnect log in with the screen's stored account.
        /// </summary>
        public void Connect(string sn, string userName = "", string password = "", Action<string> onSysDisconnect = null)
        {
            _userName = userName;
            _password = password;
            SystemSettingManager settingConnectManager = SystemSettingManager.GetInstance();
            ScreenProtoModel screen = ScreenProtoStore.GetInstance().GetScreen(sn);
            settingConnectManager.ConnectSys(
                sn,
                screen.Ip,
                screen.SysSetPort,
                new Action<CommonSetResult>(OnConnect),
                screen.IsSysPrivacy,
                onSysDisconnect: onSysDisconnect);
        }

        private void OnConnect(CommonSetResult obj)
        {
            // Blocks the callback thread for 100 ms before work is handed to the UI thread.
            System.Threading.Thread.Sleep(100);
            DispatcherHelper.InvokeAsync(() =>
            {
                if (obj.IsSuccess)
                {
                    SystemSettingLoginer systemSettingLoginer = new SystemSettingLoginer();
                    ScreenProtoModel screen = ScreenProtoStore.GetInstance().GetScreen(obj.SN);
                    // Both values must be exactly empty to use the stored User and Passwd. If
                    // either was supplied, or either is null, the given pair is sent as it is.
                    if (_userName == string.Empty && _password == string.Empty)
                    {
                        systemSettingLoginer.Login(
                            screen.Sn,
                            screen.User,
                            screen.Passwd,
                            new Action<CommonSetResult>(OnLogin),
                            screen.Ip,
                            screen.TerminalEntrancePortHttps);
                    }
                    else
                    {
                        systemSettingLoginer.Login(
                            screen.Sn,
                            _userName,
                            _password,
                            new Action<CommonSetResult>(OnLogin),
                            screen.Ip,
                            screen.TerminalEntrancePortHttps);
                    }
                }
                else
                {
                    // A failed connect closes the settings session for this SN before
                    // CompleteEvent reports false with the connection's description.
                    SessionGroupManager.Instance.SyssetSessionManager.Close(obj.SN);
                    if (this.CompleteEvent != null)
                    {
                        this.CompleteEvent(obj.SN, false, obj.Description);
                    }
                }
            });
        }

        private void OnLogin(CommonSetResult obj)
        {
            DispatcherHelper.InvokeAsync(() =>
            {
                if (obj.IsSuccess)
                {
                    ScreenProtoStore.GetInstance().GetScreen(obj.SN).SysScreenState = ScreenStateEnum.LOGIN;
                    // An empty or missing token leaves any token already stored on the screen
                    // unchanged.
                    if (!string.IsNullOrEmpty(obj.Token))
                    {
                        ScreenProtoStore.GetInstance().GetScreen(obj.SN).token = obj.Token;
                    }
                    if (this.CompleteEvent != null)
                    {
                        this.CompleteEvent(obj.SN, true, obj.Description);
                    }
                }
                else
                {
                    SessionGroupManager.Instance.SyssetSessionManager.Close(obj.SN);
                    if (this.CompleteEvent != null)
                    {
                        this.CompleteEvent(obj.SN, false, obj.Description);
                    }
                }
            });
        }
    }
}
