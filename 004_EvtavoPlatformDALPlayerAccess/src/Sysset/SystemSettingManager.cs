/*
 * Keeps one shared object that opens the system-settings session and turns its connect, error and
 * disconnect events into caller callbacks. The private constructor assigns the session manager's
 * three event delegates once, on the first GetInstance call. ConnectSys then records the result
 * and disconnect callbacks and starts an asynchronous connect. Success or a connect error arrives
 * through the stored result callback as a CommonSetResult for the serial number the session
 * reports, and a later disconnect passes that serial to the disconnect callback.
 */
using System;
using Evtavo.Platform.DAL.Player.Access.Session;
using Evtavo.Platform.Global;
using Evtavo.Platform.Model.Data;
using Evtavo.Public.Net.Common;
using Evtavo.Public.Net.Tcp;

namespace Evtavo.Platform.DAL.Player.Access.Sysset
{
    /// <summary>
    /// 系统设置管理器
    /// (1)管理系统设置连接
    /// </summary>
    public class SystemSettingManager
    {
        private Action<CommonSetResult> _result;
        private Action<string> _onSysDisconnected;

        private string _sn;
        private string _user;
        private string _password;
        private object obj = new object();

        /// <summary>
        /// 系统设置管理器的实例
        /// </summary>
        private static SystemSettingManager _instance;
        public static SystemSettingManager GetInstance()
        {
            if (_instance == null)
            {
                _instance = new SystemSettingManager();
            }
            return _instance;
        }

        private SystemSettingManager()
        {
            // Plain assignment replaces any handler that another part of the program set on these
            // delegates.
            SessionGroupManager.Instance.SyssetSessionManager.DidConnected = OnSysConnected;
            SessionGroupManager.Instance.SyssetSessionManager.DidDisconnected = OnSysDisconnected;
            SessionGroupManager.Instance.SyssetSessionManager.DidError = OnSysConnectError;
        }

        /// <summary>
        /// 连接到系统设置
        /// </summary>
        public void ConnectSys(string sn, string ip, int port, Action<CommonSetResult> result, bool isPrivacy, Action<string> onSysDisconnect = null)
        {
            // Each call overwrites the stored callbacks, so events from an earlier connect reach
            // the latest caller's callbacks; passing no onSysDisconnect clears the previous one.
            _result = result;
            _sn = sn;
            _onSysDisconnected = onSysDisconnect;
            SessionGroupManager.Instance.SyssetSessionManager.ConnectAsync(sn, new ConnectionInfo(ip, port, null), isPrivacy);
        }

        private void OnSysConnected(string sn, ConnectionInfo arg2)
        {
            _result?.Invoke(new CommonSetResult(sn) { IsSuccess = true });
        }

        private void OnSysConnectError(string sn, ConnectionInfo arg2, DetailDescription description)
        {
            string errorInfo = ResourceDictionaryManager.GetResource("SM_Info_BizLoginFailed");
            // The session's description is not included; only the generic localized text is
            // reported.
            _result?.Invoke(new CommonSetResult(sn) { Description = errorInfo });
        }

        private void OnSysDisconnected(string sn, ConnectionInfo arg2)
        {
            _onSysDisconnected?.Invoke(sn);
        }
    }
}
