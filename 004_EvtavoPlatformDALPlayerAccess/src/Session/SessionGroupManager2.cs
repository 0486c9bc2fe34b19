/*
 * Holds one process-wide SessionGroupManager2, created on the first read of Instance, which hands
 * out four independent SessionManager2 collections for main business, system settings, diagnostic
 * and LCT sessions. Each collection is also built lazily on the first read of its property and
 * then returned unchanged on every later read, since nothing here replaces or clears it. Every
 * property guards its null check with its own static lock, so each object is created once and
 * threads fetching different managers do not wait on each other.
 */
using Evtavo.Public.Net.Tcp;

namespace Evtavo.Platform.DAL.Player.Access.Session
{
    /// <summary>
    /// 表示一个会话组管理员。此类不能被继承。外部程序获取本类的唯一实例
    /// <see cref="SessionGroupManager2.Instance"/>，再通过其各个会话集合管理器访问对应的会话。
    /// </summary>
    public sealed class SessionGroupManager2
    {
        /// <summary>
        /// 当前会话组管理对象实例
        /// </summary>
        private static SessionGroupManager2 _sessionGroupManager;
        /// <summary>
        /// 主管理业务会话集合管理器
        /// 作用：管理所有的主业务会话对象
        /// </summary>
        SessionManager2 _mainBusinessSessionManager;
        /// <summary>
        /// 系统设置会话集合管理器
        /// </summary>
        SessionManager2 _syssetSessionManager;
        /// <summary>
        /// 诊断会话集合管理器
        /// </summary>
        SessionManager2 _diagnosticSessionManager;
        /// <summary>
        /// LCT会话集合管理器
        /// </summary>
        SessionManager2 _lctSessionManager;
        /// <summary>
        /// 主管理实例的线程锁
        /// </summary>
        private static readonly object lockInstance = new object();
        /// <summary>
        /// 主业务会话集合管理器的线程锁
        /// </summary>
        private static readonly object lockMainBusinessSessionManager = new object();
        /// <summary>
        /// 系统设置会话集合管理器的线程锁
        /// </summary>
        private static readonly object lockSyssetSessionManager = new object();

        /// <summary>
        /// Guards lazy creation of the diagnostic manager only; a separate object keeps it from
        /// contending with the other three manager properties.
        /// </summary>
        private static readonly object lockDiagnosticSessionManager = new object();

        /// <summary>
        /// Same role as the diagnostic lock, for the LCT manager.
        /// </summary>
        private static readonly object lockLCTSessionManager = new object();
        /// <summary>
        /// 私有构造函数，初始化
        /// </summary>
        private SessionGroupManager2()
        {
        }
        /// <summary>
        /// 获取当前会话管理对象
        /// </summary>
        public static SessionGroupManager2 Instance
        {
            get
            {
                //对实例使用单一线程锁
                lock (lockInstance)
                {
                    // The null test runs inside the lock: if two threads read Instance for the
                    // first time together, the second waits, then sees the object the first built
                    // instead of creating another.
                    if (_sessionGroupManager == null)
                    {
                        _sessionGroupManager = new SessionGroupManager2();
                    }
                    return _sessionGroupManager;
                }
            }
        }
        /// <summary>
        /// 主业务会话管理器
        /// </summary>
        public SessionManager2 MainBusinessSessionManager
        {
            get
            {
                // The lock objects are static while the fields belong to the instance; this works
                // because the private constructor and Instance allow only one SessionGroupManager2
                // to exist.
                lock (lockMainBusinessSessionManager)
                {
                    if (_mainBusinessSessionManager == null)
                    {
                        _mainBusinessSessionManager = new SessionManager2();
                    }
                    return _mainBusinessSessionManager;
                }
            }

        }
        /// <summary>
        /// 系统设置会话集合管理器
        /// </summary>
        public SessionManager2 SyssetSessionManager
        {
            get
            {
                lock (lockSyssetSessionManager)
                {
                    // Created at most once; every later caller receives this same SessionManager2
                    // and shares its state.
                    if (_syssetSessionManager == null)
                    {
                        _syssetSessionManager = new SessionManager2();
                    }
                    return _syssetSessionManager;
                }
            }
        }
        /// <summary>
        /// 获取诊断会话集合管理器
        /// </summary>
        public SessionManager2 DiagnosticSessionManager
        {
            get
            {
                lock (lockDiagnosticSessionManager)
                {
                    if (_diagnosticSessionManager == null)
                    {
                        _diagnosticSessionManager = new SessionManager2();
                    }
                    return _diagnosticSessionManager;
                }
            }
        }
        /// <summary>
        /// LCT会话管理器
        /// </summary>
        public SessionManager2 LCTSessionManager
        {
            get
            {
                lock (lockLCTSessionManager)
                {
                    if (_lctSessionManager == null)
                    {
                        _lctSessionManager = new SessionManager2();
                    }
                    // Returned while still holding the lock, but the caller then uses the manager
                    // without it, so this lock covers only creation.
                    return _lctSessionManager;
                }
            }
        }

    }
}
