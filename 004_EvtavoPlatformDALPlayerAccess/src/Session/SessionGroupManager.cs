using Evtavo.Public.Net.Tcp;

namespace Evtavo.Platform.DAL.Player.Access.Session
{
    /// <summary>
    /// 会话组管理员（SessionGroupManager2 的 SessionManager 版本）：主业务、系统设置、LCT 三个会话集合管理器的唯一实例。
    /// </summary>
    public sealed class SessionGroupManager
    {
        private static SessionGroupManager _sessionGroupManager;
        private SessionManager _mainBusinessSessionManager;
        private SessionManager _syssetSessionManager;
        private SessionManager _lctSessionManager;
        private static readonly object lockInstance = new object();
        private static readonly object lockMainBusinessSessionManager = new object();
        private static readonly object lockSyssetSessionManager = new object();
        private static readonly object lockLCTSessionManager = new object();

        private SessionGroupManager()
        {
        }

        public static SessionGroupManager Instance
        {
            get
            {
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
        /// LCT会话管理器
        /// </summary>
        public SessionManager LCTSessionManager
        {
            get
            {
                lock (lockLCTSessionManager)
                {
                    if (_lctSessionManager == null)
                    {
                        _lctSessionManager = new SessionManager();
                    }
                    return _lctSessionManager;
                }
            }
        }
    }
}
