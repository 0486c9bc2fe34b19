/*
 * Keeps at most one network session per serial-number key and turns each session's connect,
 * disconnect and error callbacks into manager callbacks that carry the key and its
 * ConnectionInfo2. ConnectAsync tears down any session already registered for the key, registers a
 * new NetworkSession2 tagged with the key and connection info, and starts an asynchronous connect.
 * The session callbacks read that tag back to find their entry. Disconnect and error handling
 * unregister and close the key's session before the manager callback runs. Every dictionary access
 * locks the dictionary itself, and each callback setter takes its own lock while getters read
 * without one.
 */
using Nova.LCT.GigabitSystem.Log;
using Evtavo.Public.Net.Common;
using System;
using System.Collections.Generic;

namespace Evtavo.Public.Net.Tcp
{
    /// <summary>
    /// 会话管理类
    /// </summary>
    public sealed class SessionManager2
    {
        /// <summary>
        /// Each of these guards only the setter of the matching public callback property.
        /// </summary>
        private readonly object lockDidDisconnected = new object();
        private readonly object lockDidConnected = new object();
        private readonly object lockDidError = new object();

        /// <summary>
        /// lockDidSessionDisconnected serializes disconnect handling and the two queue locks
        /// serialize their getters.
        /// </summary>
        private readonly object lockDidSessionDisconnected = new object();
        private readonly object lockIsSessionAlive = new object();
        private readonly object lockGetRequestQueue = new object();
        private readonly object lockGetPostQueue = new object();
        private readonly object lockAddSessionWrapper = new object();
        private readonly object lockGetSessionWrapper = new object();

        /// <summary>
        /// 会话已断开委托
        /// </summary>
        private Action<string, ConnectionInfo2> mDidDisconnected;
        /// <summary>
        /// 会话已打开委托
        /// </summary>
        private Action<string, ConnectionInfo2> mDidConnected;
        /// <summary>
        /// 会话已出错委托
        /// </summary>
        private Action<string, ConnectionInfo2, DetailDescription> mDidError;

        /// <summary>
        /// 会话(SN/会话对象字典)
        /// </summary>
        private readonly IDictionary<string, SessionWrapper2> mSnSessionDictionary;

        /// <summary>
        /// 会话已断开
        /// </summary>
        public Action<string, ConnectionInfo2> DidDisconnected
        {
            // Read without taking the setter's lock; callers get whichever delegate was stored
            // last.
            get { return this.mDidDisconnected; }

            set
            {
                lock (this.lockDidDisconnected)
                {
                    this.mDidDisconnected = value;
                }
            }
        }

        /// <summary>
        /// 会话已打开
        /// </summary>
        public Action<string, ConnectionInfo2> DidConnected
        {
            get { return this.mDidConnected; }

            set
            {
                lock (this.lockDidConnected)
                {
                    this.mDidConnected = value;
                }
            }
        }

        /// <summary>
        /// 会话已经出错
        /// </summary>
        public Action<string, ConnectionInfo2, DetailDescription> DidError
        {
            get { return this.mDidError; }

            set
            {
                lock (this.lockDidError)
                {
                    this.mDidError = value;
                }
            }
        }

        public SessionManager2()
        {
            this.mSnSessionDictionary = new Dictionary<string, SessionWrapper2>();
        }

         /// <summary>
        /// 关闭
        /// </summary>        
        public bool Close(string sn)
        {
            // The entry is removed before the session is released and closed, so lookups made
            // meanwhile already treat the key as gone; an unknown key closes nothing and returns
            // false.
            SessionWrapper2 wrapper = this.GetSessionWrapper(sn);
            if (wrapper != null)
            {
                lock (this.mSnSessionDictionary)
                {
                    this.mSnSessionDictionary.Remove(sn);
                }
                wrapper.Session.tryReleaseResource();
                wrapper.Session.Close();
                return true;
            }

            return false;
        }

        public void ConnectAsync(string sn, ConnectionInfo2 connectionInfo,bool isPrivate)
        {
            // An existing session for the same key is torn down first, which also fires
            // DidDisconnected for that key before the new connection starts.
            SessionWrapper2 wrapper = this.GetSessionWrapper(sn);
            if (wrapper != null)
            {
                this.DidSessionDisconnected(wrapper.Session);
            }
            try
            {
                // The session reports connection success and errors straight to this manager; the
                // disconnect handler is attached only once the connection succeeds, in
                // DidSessionConnected.
                NetworkSession2 session = new NetworkSession2
                (
                    sn,
                    new Action<NetworkSession2>(this.DidSessionConnected),
                    new Action<NetworkSession2, DetailDescription>(this.DidSessionError),
                    null,
                    true,
                    isPrivate
                );
                // AddSessionWrapper ignores a key that is still present, so this registration
                // relies on the teardown above having removed the old entry.
                this.AddSessionWrapper(sn, new SessionWrapper2(session, connectionInfo));
                SystemLogCtrl.Debug("new session" + sn); 
                // The tag must be in place before the connect starts, because every session
                // callback takes the key and connection info from it.
                session.Tag = new ConnectionWrapper2(sn, connectionInfo);
                SystemLogCtrl.Debug("++++++++++++++++++++++++++++++++++++++++++++++++  " + connectionInfo.IpAddress + " " + connectionInfo.Port.ToString());
                session.AsyncConnnectTo(connectionInfo.IpAddress, connectionInfo.Port);
            }
            catch (Exception e)
            {
                // Exceptions reach the caller through DidError; they are written to the error log
                // only when the port is 16605.
                e.ToString();
                // Closing unregisters the session added above, so a failed start leaves no entry
                // behind for the key.
                this.Close(sn);
                SystemLogCtrl.Debug("++++++++++++++++++++++++++++++++++++++++++++++++    connectionInfo.Port == 16605");
                if (connectionInfo.Port == 16605)
                {
                    SystemLogCtrl.Error("发生了异常的SN：" + sn);
                    SystemLogCtrl.Error(e.Message);
                }
                // Reported with the SOCKET_ERROR code and the full exception text.
                if (this.mDidError != null)
                {
                    this.mDidError.Invoke(sn, connectionInfo, new DetailDescription(e.ToString(), (int)DetailDescription.ConnectionErrorCode.SOCKET_ERROR));
                }
            }
        }
             
        /// <summary>
        /// 网络会话已打开
        /// </summary>
        /// <param name="session">网络会话</param>
        private void DidSessionConnected(NetworkSession2 session)
        {
            // The disconnect handler is combined with any handler already on the session instead
            // of replacing it, and is only attached here, after a successful connect.
            ConnectionWrapper2 wrapper = session.Tag as ConnectionWrapper2;

            // 加入断开事件
            session.DidDisconnected = (Action<NetworkSession2>)Delegate.Combine(
                session.DidDisconnected, new Action<NetworkSession2>(this.DidSessionDisconnected));

            // 保存会话对象
            this.AddSessionWrapper(wrapper.Sn, new SessionWrapper2(session, wrapper.ConnectionInfo));

            if (this.mDidConnected != null)
            {
                this.mDidConnected.Invoke(wrapper.Sn, wrapper.ConnectionInfo);
            }
        }
        
        /// <summary>
        /// 网络会话已断开
        /// </summary>
        /// <param name="session">网络会话</param>
        private void DidSessionDisconnected(NetworkSession2 session)
        {
            // Serializes disconnect handling, so two sessions disconnecting together notify one
            // after the other.
            lock (this.lockDidSessionDisconnected)
            {
                ConnectionWrapper2 wrapper = session.Tag as ConnectionWrapper2;

                // Close works by key, not by the session passed in: it unregisters and closes
                // whatever session is registered for the key, and returns false when none is.
                this.Close(wrapper.Sn);

                // 移除会话
                lock (this.mSnSessionDictionary)
                {
                    this.mSnSessionDictionary.Remove(wrapper.Sn);
                }

                // Fires even when nothing was registered for the key, for example when the entry
                // was already removed by an error.
                if (this.mDidDisconnected != null)
                {
                    this.mDidDisconnected.Invoke(wrapper.Sn, wrapper.ConnectionInfo);
                }
            }
        }

        /// <summary>
        /// 网络会话已经出错
        /// </summary>
        /// <param name="session">网络会话</param>
        /// <param name="errDetail">错误详情</param>
        private void DidSessionError(NetworkSession2 session, DetailDescription errDetail)
        {
            ConnectionWrapper2 wrapper = session.Tag as ConnectionWrapper2;
            SessionWrapper2 tracked = this.GetSessionWrapper(wrapper.Sn);
            // An error from a session that is no longer the one registered for its key, such as
            // one replaced by a later ConnectAsync, is ignored so it cannot close the newer
            // session.
            if (tracked != null && tracked.Session != session)
            {
                return;
            }

            // Reached when the erroring session is registered or when no session is registered for
            // the key; in the second case Close returns false and DidError still fires.
            this.Close(wrapper.Sn);

            lock (this.mSnSessionDictionary)
            {
                this.mSnSessionDictionary.Remove(wrapper.Sn);
            }

            if (this.DidError != null)
            {
                this.DidError.Invoke(wrapper.Sn, wrapper.ConnectionInfo, errDetail);
            }
        }

                /// <summary>
        /// 会话是否存在
        /// </summary>
        /// <param name="sn">序列号</param>
        /// <returns>true - 会话存在；否则会话不存在</returns>
        public bool IsSessionAlive(string sn)
        {
            // Reports registration only: a session added by ConnectAsync counts as alive before
            // its connection completes, and the socket state is not checked.
            lock (this.mSnSessionDictionary)
            {
                if (this.mSnSessionDictionary.TryGetValue(sn, out SessionWrapper2 wrapper))
                {                    
                    return true;
                }
            }

            return false;
        }
        
        #region 队列操作

        /// <summary>
        /// 获取请求对象队列
        /// </summary>
        /// <param name="sn">序列号</param>
        /// <returns>会话对象队列</returns>
        public RequestQueue GetRequestQueue(string sn)
        {
            // Returns null when no session is registered for the key.
            lock (this.lockGetRequestQueue)
            {
                SessionWrapper2 wrapper = this.GetSessionWrapper(sn);
                if (wrapper != null)
                {
                    return wrapper.Session.RequestQueue;
                }
                return null;
            }
        }
        
        /// <summary>
        /// 获取推送通知队列
        /// </summary>
        /// <param name="sn">序列号</param>
        /// <returns>会话对象队列</returns>
        public PostQueue GetPostQueue(string sn)
        {
            lock (this.lockGetPostQueue)
            {
                SessionWrapper2 wrapper = this.GetSessionWrapper(sn);
                if (wrapper != null)
                {
                    return wrapper.Session.PostQueue;
                }
                return null;
            }
        }

        #endregion

        #region 会话管理

        /// <summary>
        /// 添加网络会话对象
        /// </summary>
        /// <param name="sn">序列号</param>
        /// <param name="wrapper">会话对象封装</param>
        private void AddSessionWrapper(string sn, SessionWrapper2 wrapper)
        {
            lock (this.mSnSessionDictionary)
            {
                // A null wrapper or a key already present is ignored, so the first registration
                // for a key stays until it is removed.
                if (wrapper != null && !this.mSnSessionDictionary.Keys.Contains(sn))
                {
                    this.mSnSessionDictionary.Add(sn, wrapper);
                }
            }
        }

        /// <summary>
        /// 获取网络会话对象封装
        /// </summary>
        private SessionWrapper2 GetSessionWrapper(string sn)
        {
            lock (this.mSnSessionDictionary)
            {
                // A null key makes the dictionary throw ArgumentNullException; a missing key
                // yields null.
                if (this.mSnSessionDictionary.TryGetValue(sn, out var wrapper))
                {
                    return wrapper;
                }
                else
                {
                    return null;
                }
            }
        }

        #endregion
    }
}
