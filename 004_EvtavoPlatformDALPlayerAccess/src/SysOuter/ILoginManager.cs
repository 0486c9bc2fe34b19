/*
 * Declares session handling per device sn and LoginType. Login is asynchronous, with its result
 * delivered through success and error callbacks. Logout returns a bool directly. A system login
 * variant and a liveness check complete the set.
 */
namespace Evtavo.Platform.DAL.Player.Access.SysOuter
{
	using System;

	using Evtavo.Platform.DAL.Player.Access.Common;
	using Evtavo.Platform.DAL.Player.Access.Model;

    interface ILoginManager
    {
        /// <summary>
        /// 发送登录 secret通道
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="type"></param>
        void TryLogin(string sn, string username, string password, LoginType type, Action<ResultInfo<LoginResult>> onSuccess, Action<ResultInfo<object>> onError, object obj = null);

        /// <summary>
        /// 同步发送注销 secret通道
        /// </summary>
        /// <param name="sn"></param>
        /// <returns></returns>
        bool Logout(string sn, LoginType type);

        /// <summary>
        /// Like TryLogin, but it also takes intSn, an explicit ip and sysPort, and an isSysPrivacy
        /// flag, and it still reports only through the callbacks.
        /// </summary>
        void TryLoginSys(string sn, string intSn, string username, string password, LoginType type, string ip, int sysPort,bool isSysPrivacy, Action<ResultInfo<LoginResult>> onSuccess, Action<ResultInfo<object>> onError, object obj = null);

        /// <summary>
        /// Returns whether the session for sn is alive, and takes no LoginType.
        /// </summary>
        bool IsSessionAlive(string sn);
    }
}
