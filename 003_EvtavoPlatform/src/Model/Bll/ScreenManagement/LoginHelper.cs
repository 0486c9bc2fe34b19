using System;
using Evtavo.Platform.BLL.Screen;
using Evtavo.Platform.DAL.Player.Access.Model;
using Evtavo.Platform.DAL.Player.Access.SysOuter;
using Evtavo.Platform.Model.Data;

namespace Evtavo.Platform.Model.Bll.ScreenManagement
{
    /// <summary>
    /// Logs in to a terminal's business channel (after ConnectHelper, or over the gateway on port
    /// 16674) with its stored user and password. The result tells success; isPasswordError is set
    /// when the terminal rejects the account; a terminal that refuses because another user holds it
    /// gives IsLogined.
    /// </summary>
    public class LoginHelper
    {
        /// <param name="afterConnect">whether the login follows a new connection (the login itself is the same)</param>
        public void LoginBiz(ScreenProtoModel model, Action<CommonSetResult, bool> result, bool afterConnect = false)
        {
            string sn = model.Sn;
            new LoginManager().TryLogin(sn, model.User, model.Passwd, LoginType.BizLogic,
                ok =>
                {
                    var login = ok.t;
                    bool success = login != null && login.AccountValid && login.TrySuccess;
                    if (success && !string.IsNullOrEmpty(login.Token))
                    {
                        model.token = login.Token;
                    }
                    result?.Invoke(new CommonSetResult(sn, success)
                    {
                        IsLogined = login != null && login.AccountValid && !login.TrySuccess,
                        Description = login?.AlreadyLoginedUsernames == null ? "" : string.Join(",", login.AlreadyLoginedUsernames)
                    }, login != null && !login.AccountValid);
                },
                error => result?.Invoke(new CommonSetResult(sn, false)
                {
                    Description = error.Description,
                    EncryptCode = error.ErrorCode.ToString()
                }, false),
                null, model.Ip, model.TerminalEntrancePortHttps);
        }
    }
}
