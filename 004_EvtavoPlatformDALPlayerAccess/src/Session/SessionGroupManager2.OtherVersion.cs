/*
 * Keeps one process-wide object that holds four SessionManager2 instances: main business, sysset,
 * diagnostic and LCT. Each instance is created on first access. The singleton and each manager
 * have their own static lock, so concurrent first access still creates one of each, but every
 * later read also takes that lock. FtpUpdateHelper and SystemSettingManager2 use only
 * SyssetSessionManager.
 */
using Evtavo.Public.Net.Tcp;

namespace Evtavo.Platform.DAL.Player.Access.Session
{
    /// <summary>
    /// sessionGroup管理类
    /// </summary>
    public sealed class SessionGroupManager2
    {
        /// <summary>
        /// Set once under lockInstance and never replaced afterwards.
        /// </summary>
        private static SessionGroupManager2 _sessionGroupManager;
        
        private SessionManager2 _mainBusinessSessionManager;
        private SessionManager2 _syssetSessionManager;
        private SessionManager2 _diagnosticSessionManager;
        private SessionManager2 _lctSessionManager;

        /// <summary>
        /// Private, so Instance is the only way to get the object.
        /// </summary>
        private SessionGroupManager2() { }

        private static readonly object lockInstance = new object();
        public static SessionGroupManager2 Instance
        {
            get
            {
                // The lock covers every read, not only the first, so the null check and the
                // assignment always happen together.
                lock (lockInstance)
                {
                    if (_sessionGroupManager == null)
                    {
                        _sessionGroupManager = new SessionGroupManager2();
                    }
                    return _sessionGroupManager;
                }

            }
        }
        private static readonly object lockMainBusinessSessionManager = new object();
        /// <summary>
        /// 主业务
        /// </summary>
        public SessionManager2 MainBusinessSessionManager
        {
            get
            {
                // Each manager has its own lock, so creating one does not block reads of the
                // others.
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
        private static readonly object lockSyssetSessionManager = new object();
        /// <summary>
        /// 参数设置
        /// </summary>
        public SessionManager2 SyssetSessionManager
        {
            get
            {
                lock (lockSyssetSessionManager)
                {
                    if (_syssetSessionManager == null)
                    {
                        _syssetSessionManager = new SessionManager2();
                    }
                    return _syssetSessionManager;
                }
            }
        }
        private static readonly object lockDiagnosticSessionManager = new object();
        /// <summary>
        /// 诊断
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
        /// Guards only the LCT manager.
        /// </summary>
        private static readonly object lockLCTSessionManager = new object();
        /// <summary>
        /// LCT管理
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
                    return _lctSessionManager;
                }

            }
        }
    }


    
}
