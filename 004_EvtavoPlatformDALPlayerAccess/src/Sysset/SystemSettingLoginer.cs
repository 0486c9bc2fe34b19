/*
 * Runs a system-settings login through LoginManager and reduces every outcome to one
 * CommonSetResult, which it passes to the caller's callback. Login stores that callback in a field
 * and starts the attempt with two handlers. A completed reply goes to AnalyzeLoginInfo, which
 * tests it in a fixed order: login granted, account invalid, another user already logged in, then
 * any other failure. A failed attempt is wrapped with its description directly. Because the
 * callback lives in one field, calling Login again on the same instance sends any still-pending
 * result to the newer callback.
 */
using System;
using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Platform.DAL.Player.Access.Model;
using Evtavo.Platform.DAL.Player.Access.SysOuter;
using Evtavo.Platform.Global;
using Evtavo.Platform.Model.Data;
using CommonSetResult = Evtavo.Platform.Model.Data.CommonSetResult;

namespace Evtavo.Platform.DAL.Player.Access.Sysset
{
    /// <summary>
    /// 系统设置登录
    /// </summary>
    public class SystemSettingLoginer
    {
        private Action<CommonSetResult> _result;
        /// <summary>
        /// 登录到系统
        /// </summary>
        public void Login(string sn, String user, String password, Action<CommonSetResult> result, string ip, int port)
        {
            var sysOuterLogin = new LoginManager();
            // Set before TryLogin so that both handlers already see it if the attempt completes
            // synchronously.
            _result = result;
            sysOuterLogin.TryLogin(sn, user, password, LoginType.Sysset, OnSysLogin, OnSysLoginFailed,null, ip,port);
        }

        private void OnSysLogin(ResultInfo<LoginResult> obj)
        {
            AnalyzeLoginInfo(obj);
        }

        private void OnSysLoginFailed(ResultInfo<object> obj)
        {
            var errorInfo = "";
            errorInfo = obj.Description;
            _result?.Invoke(new CommonSetResult(obj.Sn)
            {
                Description = errorInfo
            });
        }

        private void AnalyzeLoginInfo(ResultInfo<LoginResult> obj)
        {
            // Checked first, so a granted login wins whatever the other fields hold, and the
            // result carries only the token.
            if (obj.t.TrySuccess)
            {
                _result?.Invoke(new CommonSetResult(obj.Sn)
                {
                    IsSuccess = true,
                    Token = obj.t.Token,

                });
                return;
            }

            string errorInfo = "";
            if (!obj.t.AccountValid)
            {
                errorInfo = ResourceDictionaryManager.GetResource("InvalidUserOrPassword");
                _result?.Invoke(new CommonSetResult(obj.Sn)
                {
                    Description = errorInfo,
                });
                return;
            }

            // Only the first name is shown: for AlreadyLoginedUsernames {"admin", "ops"} the text
            // is "admin " followed by the localized message.
            if (obj.t.AlreadyLoginedUsernames != null && obj.t.AlreadyLoginedUsernames.Length > 0)
            {
                errorInfo = ResourceDictionaryManager.GetResource("HasOthersLogined");
                errorInfo = obj.t.AlreadyLoginedUsernames[0] + " " + errorInfo;
                _result?.Invoke(new CommonSetResult(obj.Sn)
                {
                    Description = errorInfo
                });
                return;
            }

            errorInfo = ResourceDictionaryManager.GetResource("SM_Info_BizLoginFailed");
            // Fallback text is the localized failure message, two spaces, then the reply's own
            // Description.
            errorInfo = errorInfo + "  " + obj.Description;
            _result?.Invoke(new CommonSetResult(obj.Sn)
            {
                Description = errorInfo
            });
        }
    }
}
