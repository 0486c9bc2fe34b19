/*
 * Logs in to and out of terminal sessions. TryLogin builds an HttpLoginParameter and sends it
 * through TerminalRequest.Send, then maps the LoginResultParameter answer to a LoginResult for the
 * caller. TryLoginSys first connects the system-settings session through SystemSettingManager, and
 * only on success does it run the same login. Logout finds the session manager for the login type
 * and queues a close request on it. IsSessionAlive checks only the main-business manager.
 */
using System;
using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Platform.DAL.Player.Access.Model;
using Evtavo.Platform.DAL.Player.Access.Session;
using Evtavo.Platform.Gateway;
using Evtavo.Platform.Source.JsonModel;
using Evtavo.Public.Net.Tcp;

namespace Evtavo.Platform.DAL.Player.Access.SysOuter
{
    /// <summary>
    /// 登录终端的某类会话：TCP what 0（WHAT_LOGIN），action 6 登录、7 登出，type 为 LoginType；
    /// 网关（16674）POST /terminal/core/v1/login。请求体 HttpLoginParameter，应答 LoginResultParameter。
    /// </summary>
    public class LoginManager : ILoginManager
    {
        public void TryLogin(string sn, string username, string password, LoginType type, Action<ResultInfo<LoginResult>> onSuccess, Action<ResultInfo<object>> onError, object obj = null)
        {
            // Passes an empty ip and a port of -1 unchanged to the full overload.
            TryLogin(sn, username, password, type, onSuccess, onError, obj, "", -1);
        }

        public void TryLogin(string sn, string username, string password, LoginType type, Action<ResultInfo<LoginResult>> onSuccess, Action<ResultInfo<object>> onError, object obj, string ip, int port)
        {
            var param = new HttpLoginParameter(sn, username, password, (int)type, new source() { type = 0, platform = (int)PlatForm.ComputerTerminal },
                Environment.MachineName, Environment.UserName);
            // The token argument is empty, because the token is only received in the answer. When
            // the answer's t is null, AccountValid and TrySuccess are false and the usernames and
            // token are null. The password given is copied into the result.
            TerminalRequest.Send<HttpLoginParameter, LoginResultParameter>(sn, Contract.WHAT_LOGIN, Contract.ACTION_OPEN, (byte)type, "POST", Url.login_Path, param,
                r => onSuccess?.Invoke(new ResultInfo<LoginResult>()
                {
                    t = new LoginResult()
                    {
                        Sn = sn,
                        Username = username,
                        Password = password,
                        AccountValid = r.t != null && r.t.validition,
                        TrySuccess = r.t != null && r.t.logined,
                        AlreadyLoginedUsernames = r.t?.loginedUsernames,
                        Token = r.t?.token
                    },
                    obj = obj,
                    Sn = sn
                }), onError, obj, ip, port, "", type);
        }

        /// <summary>
        /// Sends the logout and closes the session when the terminal answers; false when no session.
        /// </summary>
        public bool Logout(string sn, LoginType type)
        {
            SessionManager manager = CommonUtils.FetchSessionManagerBy(sn, type);
            // A null manager and a missing queue both lead to returning false without sending
            // anything.
            RequestQueue queue = manager?.GetRequestQueue(sn);
            if (queue == null)
            {
                return false;
            }
            // The session is closed on the error callback as well, so it is closed whether or not
            // the terminal accepts the logout.
            queue.Add(new ObjectRequest<object, object>(Contract.WHAT_LOGIN, Contract.ACTION_CLOSE, (byte)type, 0, null,
                (o, c) => manager.Close(sn), (e, c) => manager.Close(sn)));
            return true;
        }

        public void TryLoginSys(string sn, string intSn, string username, string password, LoginType type, string ip, int sysPort, bool isSysPrivacy,
            Action<ResultInfo<LoginResult>> onSuccess, Action<ResultInfo<object>> onError, object obj = null)
        {
            // ip and sysPort are used only for this connection; the login afterwards goes through
            // the overload with an empty ip and a port of -1.
            SystemSettingManager.GetInstance().ConnectSys(sn, ip, sysPort, connected =>
            {
                if (connected.IsSuccess)
                {
                    TryLogin(sn, username, password, type, onSuccess, onError, obj);
                }
                else
                {
                    // A failed connection is reported as no session, with the connection's own
                    // description.
                    onError?.Invoke(new ResultInfo<object>() { obj = obj, Sn = sn, ErrorCode = SysDefine.ERROR_NO_SESSION, Description = connected.Description });
                }
            }, isSysPrivacy);
        }

        public bool IsSessionAlive(string sn)
        {
            // Ignores the login type and always checks the main-business manager.
            return SessionGroupManager.Instance.MainBusinessSessionManager.IsSessionAlive(sn);
        }
    }
}
