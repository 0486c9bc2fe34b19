/*
 * Process-wide holder of the session managers. Instance and each manager are created lazily on
 * first access, each under its own lock, and then the same object is returned on every later
 * access. LCTSessionManager does not create a manager of its own and returns the main-business
 * one, so LCT traffic shares that manager's sessions and state.
 */
using Evtavo.Public.Net.Tcp;

namespace Evtavo.Platform.DAL.Player.Access.Session
{
    /// <summary>
    /// 会话组管理员（SessionGroupManager2 的 SessionManager 版本）：主业务、系统设置两个会话集合管理器的唯一实例；
    /// LCT 的请求走终端的主业务会话（没有代码单独打开 LCT 会话）。
    /// </summary>
    public sealed class SessionGroupManager
    {
        private static SessionGroupManager _sessionGroupManager;
        private SessionManager _mainBusinessSessionManager;
        private SessionManager _syssetSessionManager;
        /// <summary>
        /// Separate locks mean that building one manager never blocks access to the other.
        /// </summary>
        private static readonly object lockInstance = new object();
        private static readonly object lockMainBusinessSessionManager = new object();
        private static readonly object lockSyssetSessionManager = new object();

        private SessionGroupManager()
        {
        }

        public static SessionGroupManager Instance
        {
            get
            {
                // The lock is taken on every read, not only on first creation, so each access pays
                // for a lock.
                lock (lockInstance)
                {
                    if (_sessionGroupManager == null)
                    {
                        _sessionGroupManager = new SessionGroupManager();
                    }
                    return _sessionGroupManager;
                }
            }
        }

        /// <summary>
        /// 主业务会话管理器（搜索结果的 tcpPort）
        /// </summary>
        public SessionManager MainBusinessSessionManager
        {
            get
            {
                lock (lockMainBusinessSessionManager)
                {
                    if (_mainBusinessSessionManager == null)
                    {
                        _mainBusinessSessionManager = new SessionManager();
                    }
                    return _mainBusinessSessionManager;
                }
            }
        }

        /// <summary>
        /// 系统设置会话集合管理器（syssetTcpPort）
        /// </summary>
        public SessionManager SyssetSessionManager
        {
            get
            {
                lock (lockSyssetSessionManager)
                {
                    if (_syssetSessionManager == null)
                    {
                        _syssetSessionManager = new SessionManager();
                    }
                    return _syssetSessionManager;
                }
            }
        }

        /// <summary>
        /// LCT会话管理器：nothing opens an LCT session of its own, so LCT requests go over the terminal's main
        /// session (the one its login opens).
        /// </summary>
        public SessionManager LCTSessionManager => MainBusinessSessionManager;
    }
}
