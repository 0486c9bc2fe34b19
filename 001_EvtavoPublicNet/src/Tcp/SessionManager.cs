/*
 * Keeps at most one NetworkSession per sn key, paired with its ConnectionInfo, and turns the
 * sessions' connect, disconnect and error callbacks into DidConnected, DidDisconnected and
 * DidError notifications that carry the sn. Each session's Tag holds a ConnectionWrapper with its
 * sn and ConnectionInfo, set before connecting, which is how the callbacks find their entry. Every
 * access to the dictionary takes lockAddSessionWrapper, while closing sessions and firing
 * callbacks happen outside that lock. The disconnect and error handlers ignore a session that is
 * no longer the one tracked for its sn, so a replaced session cannot tear down its successor.
 */
using System;
using System.Collections.Generic;
using Nova.LCT.GigabitSystem.Log;
using Evtavo.Public.Net.Common;

namespace Evtavo.Public.Net.Tcp
{
    public sealed class SessionManager
    {
        private readonly object lockDidDisconnected = new object();
        private readonly object lockDidConnected = new object();
        private readonly object lockDidError = new object();

        private readonly object lockDidSessionDisconnected = new object();
        private readonly object lockIsSessionAlive = new object();
        private readonly object lockGetRequestQueue = new object();
        private readonly object lockGetPostQueue = new object();
        private readonly object lockAddSessionWrapper = new object();
        private readonly object lockGetSessionWrapper = new object();


        /// <summary>
        /// Keyed by sn; AddSessionWrapper overwrites, so a later wrapper for the same sn replaces
        /// the earlier one.
        /// </summary>
        private readonly IDictionary<string, SessionWrapper> mSnSessionDictionary;
        private Action<string, ConnectionInfo> mDidDisconnected;
        private Action<string, ConnectionInfo> mDidConnected;
        private Action<string, ConnectionInfo, DetailDescription> mDidError;

        public Action<string, ConnectionInfo> DidDisconnected
        {
            get { return mDidDisconnected; }
            set { lock (lockDidDisconnected) { mDidDisconnected = value; } }
        }

        public Action<string, ConnectionInfo> DidConnected
        {
            get { return mDidConnected; }
            set { lock (lockDidConnected) { mDidConnected = value; } }
        }

        public Action<string, ConnectionInfo, DetailDescription> DidError
        {
            get { return mDidError; }
            set { lock (lockDidError) { mDidError = value; } }
        }


        public SessionManager()
        {
            mSnSessionDictionary = new Dictionary<string, SessionWrapper>();
        }

        /// <summary>
        /// Replaces any tracked session for sn: the old one goes through the disconnect handler,
        /// which closes it and fires DidDisconnected, before the new session is registered. Unlike
        /// the two-argument overload, this tracks the new session before its connect completes, so
        /// IsSessionAlive and the queue getters see it at once.
        /// </summary>
        public void ConnectAsync(string sn, ConnectionInfo connectionInfo, bool isPrivate)
        {
            SessionWrapper wrapper = GetSessionWrapper(sn);
            if (null != wrapper)
            {
                DidSessionDisconnected(wrapper.Session);
            }

            try
            {
                NetworkSession session = new NetworkSession(sn, DidSessionConnected, DidSessionError, null, true, isPrivate);
                AddSessionWrapper(sn, new SessionWrapper(session, connectionInfo));
                SystemLogCtrl.Debug("new session" + sn);               
                // Set before AsyncConnnectTo so that the connect and error callbacks can read the
                // sn and ConnectionInfo.
                session.Tag = new ConnectionWrapper(sn, connectionInfo);
                SystemLogCtrl.Debug("++++++++++++++++++++++++++++++++++++++++++++++++  " + connectionInfo.IpAddress +" "+ connectionInfo.Port);
                session.AsyncConnnectTo(connectionInfo.IpAddress, connectionInfo.Port);

            }
            catch (Exception e)
            {
                e.ToString();
                // Drops the newly registered entry, if the failure came after registration, before
                // reporting SOCKET_ERROR.
                Close(sn);
                SystemLogCtrl.Debug("++++++++++++++++++++++++++++++++++++++++++++++++    connectionInfo.Port == 16605");
                if (null != this.mDidError)
                {
                    this.mDidError(sn, connectionInfo, new DetailDescription(e.ToString(), (int)DetailDescription.ConnectionErrorCode.SOCKET_ERROR));
                }
            }
        }

        /// <summary>
        /// Reuses a tracked session: DidConnected fires at once and no new connection starts.
        /// Otherwise the new session is registered only when DidSessionConnected runs, so a failed
        /// connect leaves nothing tracked.
        /// </summary>
        public void ConnectAsync(string sn, ConnectionInfo connectionInfo)
        {
            SessionWrapper wrapper = GetSessionWrapper(sn);
            if (null == wrapper)
            {
                try
                {
                    NetworkSession session = new NetworkSession(sn, DidSessionConnected, DidSessionError, null, true, false);
                    session.Tag = new ConnectionWrapper(sn, connectionInfo);
                    session.AsyncConnnectTo(connectionInfo.IpAddress, connectionInfo.Port);
                }
                catch (Exception e) {
                    e.ToString();
                    if (null != this.mDidError)
                    {
                        this.mDidError(sn, connectionInfo, new DetailDescription(e.ToString(), (int)DetailDescription.ConnectionErrorCode.SOCKET_ERROR));
                    }
                }
            }
            else
            {
            ConnectionWrapper cWrapper = wrapper.Session.Tag as ConnectionWrapper;

                if (this.mDidConnected != null)
                {
                    this.mDidConnected(cWrapper.Sn, cWrapper.ConnectionInfo);
                }

                
            }
        }

        /// <summary>
        /// Subscribes the disconnect handler and registers the session, overwriting any entry the
        /// three-argument ConnectAsync made for it, then reports DidConnected.
        /// </summary>
        private void DidSessionConnected(NetworkSession session)
        {
            ConnectionWrapper wrapper = session.Tag as ConnectionWrapper;
            session.DidDisconnected += DidSessionDisconnected;
            AddSessionWrapper(wrapper.Sn, new SessionWrapper(session, wrapper.ConnectionInfo));
            if (this.mDidConnected != null)
            {
                this.mDidConnected(wrapper.Sn, wrapper.ConnectionInfo);
            }
        }

        private void DidSessionDisconnected(NetworkSession session)
        {
            // Keeps two disconnects from interleaving their close and notify steps; the error
            // handler does not take this lock.
            lock (lockDidSessionDisconnected)
            {
                ConnectionWrapper wrapper = session.Tag as ConnectionWrapper;
                // A replaced session's late disconnect leaves the session now tracked for the SN alone.
                SessionWrapper tracked = GetSessionWrapper(wrapper.Sn);
                if (tracked != null && tracked.Session != session)
                {
                    return;
                }
                // When tracked is null because the session was already removed, Close returns
                // false, but DidDisconnected still fires.
                Close(wrapper.Sn);
                lock (lockAddSessionWrapper)
                {
                    mSnSessionDictionary.Remove(wrapper.Sn);
                }
                if (null != this.mDidDisconnected)
                {
                    this.mDidDisconnected(wrapper.Sn, wrapper.ConnectionInfo);
                }
            }
        }

        /// <summary>
        /// Applies the same guard as the disconnect handler, then closes the session and reports
        /// errDetail through DidError.
        /// </summary>
        private void DidSessionError(NetworkSession session, DetailDescription errDetail)
        {
            ConnectionWrapper wrapper = session.Tag as ConnectionWrapper;
            SessionWrapper tracked = GetSessionWrapper(wrapper.Sn);
            if (null != tracked && tracked.Session != session)
            {
                return;
            }
            Close(wrapper.Sn);
            lock (lockAddSessionWrapper)
            {
                mSnSessionDictionary.Remove(wrapper.Sn);
            }
            if (null != this.mDidError)
            {
                this.mDidError(wrapper.Sn, wrapper.ConnectionInfo, errDetail);
            }
        }

        /// <summary>
        /// Removes the entry under the lock first, then runs tryReleaseResource and Close outside
        /// it; returns false when nothing is tracked for sn.
        /// </summary>
        public bool Close(string sn)
        {
            SessionWrapper wrapper = GetSessionWrapper(sn);
            if (null != wrapper)
            {
                lock (lockAddSessionWrapper)
                {
                    mSnSessionDictionary.Remove(sn);
                }
                wrapper.Session.tryReleaseResource();
                wrapper.Session.Close();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Closes every tracked session (as Close does for one).
        /// </summary>
        public void CloseAll()
        {
            List<string> sns;
            lock (lockAddSessionWrapper)
            {
                // Takes a snapshot of the keys, because Close removes entries and a Dictionary
                // cannot be modified while it is being enumerated.
                sns = new List<string>(mSnSessionDictionary.Keys);
            }
            foreach (string sn in sns)
            {
                Close(sn);
            }
        }

        /// <summary>
        /// Reports only whether an entry exists, not the state of the socket.
        /// </summary>
        public bool IsSessionAlive(string sn)
        {
            lock (lockAddSessionWrapper)
            {
                return mSnSessionDictionary.ContainsKey(sn);
            }
        }

        /// <summary>
        /// Returns null when no session is tracked for sn; GetPostQueue follows the same rule.
        /// </summary>
        public RequestQueue GetRequestQueue(string sn)
        {
            lock (lockGetRequestQueue)
            {
                SessionWrapper wrapper = GetSessionWrapper(sn);
                if (null != wrapper)
                {
                    return wrapper.Session.RequestQueue;
                }
                return null;
            }
        }

        public PostQueue GetPostQueue(string sn)
        {
            lock (lockGetPostQueue)
            {
                SessionWrapper wrapper = GetSessionWrapper(sn);
                if (null != wrapper)
                {
                    return wrapper.Session.PostQueue;
                }
                return null;
            }
        }

        /// <summary>
        /// A null wrapper is ignored, which leaves any existing entry for sn in place.
        /// </summary>
        private void AddSessionWrapper(string sn, SessionWrapper wrapper)
        {
            lock (lockAddSessionWrapper)
            {
                if (null != wrapper)
                {
                    mSnSessionDictionary[sn] = wrapper;
                }
            }
        }

        private SessionWrapper GetSessionWrapper(string sn)
        {
            lock (lockAddSessionWrapper)
            {
                if (mSnSessionDictionary.ContainsKey(sn))
                {
                    return mSnSessionDictionary[sn];
                }
                return null;
            }
        }
    }
}
