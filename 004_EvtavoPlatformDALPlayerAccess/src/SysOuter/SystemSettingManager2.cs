/*
 * Connects to a device over the SessionGroupManager2 sysset session and reports connect success,
 * connect failure and disconnection to the callbacks passed to the latest ConnectSys call. The
 * private constructor assigns the session manager's DidConnected, DidDisconnected and DidError
 * handlers, replacing any handlers set before. Because of that, creating this singleton through
 * GetInstance takes over those events for every sn.
 */
using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Platform.DAL.Player.Access.Session;
using SyveTra.GigabitSystem.Log;
using Evtavo.Public.Net.Common;
using Evtavo.Public.Net.Tcp;
using System;

namespace Evtavo.Platform.DAL.Player.Access.SysOuter
{
    /// <summary>
    /// 用于Device设备修改参数的Manager
    /// </summary>
    public class SystemSettingManager2
    {
        /// <summary>
        /// Created on the first GetInstance call and reused afterwards.
        /// </summary>
        private static SystemSettingManager2 _instance;
        /// <summary>
        /// 结果返回
        /// </summary>
        private Action<CommonSetResult> _result;
        private Action<string> _onSysDisconnected;

        private SystemSettingManager2()
        {
            SessionGroupManager2.Instance.SyssetSessionManager.DidConnected = OnSysConnected;
            SessionGroupManager2.Instance.SyssetSessionManager.DidDisconnected = OnSysDisconnected;
            SessionGroupManager2.Instance.SyssetSessionManager.DidError = OnSysConnectError;
        }

        public static SystemSettingManager2 GetInstance()
        {
            if (_instance == null)
            {
                _instance = new SystemSettingManager2();
            }
            return _instance;
        }

        /// <summary>
        /// 连接设备
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="ip"></param>
        /// <param name="port"></param>
        public void ConnectSys(string sn, string ip, int port, Action<CommonSetResult> result, bool isPrivacy, Action<string> onSysDisconnected = null)
        {
            // Only one result callback and one disconnect callback are kept. A second ConnectSys
            // call replaces both, so later events for the first sn reach the second caller's
            // callbacks.
            _result = result;
            _onSysDisconnected = onSysDisconnected;
            SessionGroupManager2.Instance.SyssetSessionManager.ConnectAsync(sn, new ConnectionInfo2(ip, port), isPrivacy);
        }


        private void OnSysConnected(string sn, ConnectionInfo2 arg2)
        {
            // The success result carries the sn from the session event, which may differ from the
            // sn of the latest ConnectSys call.
            _result?.Invoke(new CommonSetResult(sn)
            {
                IsSuccess = true
            });
        }

        private void OnSysDisconnected(string sn, ConnectionInfo2 arg2)
        {
            _onSysDisconnected?.Invoke(sn);
        }


        /// <summary>
        /// The failure result leaves IsSuccess unset and copies description.Message as its text.
        /// </summary>
        private void OnSysConnectError(string sn, ConnectionInfo2 arg2, DetailDescription description)
        {
            //Device连接失败
            _result?.Invoke(new CommonSetResult(sn)
            {
                Description = description.Message
            });
        }
    }
}
