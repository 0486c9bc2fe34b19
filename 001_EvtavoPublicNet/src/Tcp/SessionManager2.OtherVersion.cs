/*
 * Keeps one NetworkSession2 per sn in a dictionary and exposes connect, close and liveness queries
 * plus each session's request and post queues. ConnectAsync first tears down any existing session
 * for the sn, registers the new one, then connects in the background, and the session's Tag
 * carries a ConnectionWrapper2 so session callbacks can recover their sn. A successful connect
 * hooks the disconnect handler and raises DidConnected, while an error or a disconnect closes the
 * session, removes its entry and raises DidError or DidDisconnected.
 */
using System;
using System.Collections.Generic;
using Nova.LCT.GigabitSystem.Log;
using Evtavo.Public.Net.Common;

namespace Evtavo.Public.Net.Tcp
{
	public sealed class SessionManager2
	{
		public Action<string, ConnectionInfo2> DidDisconnected
		{
			set
			{
				lock (lockDidDisconnected)
				{
					mDidDisconnected = value;
				}
			}
			get { return mDidDisconnected; }
		}

		public Action<string, ConnectionInfo2> DidConnected
		{
			set
			{
				lock (lockDidConnected)
				{
					mDidConnected = value;
				}
			}
			get { return mDidConnected; }
		}

		public Action<string, ConnectionInfo2, DetailDescription> DidError
		{
			set
			{
				lock (lockDidError)
				{
					mDidError = value;
				}
			}
			get { return mDidError; }
		}

		/// <summary>
		/// Keyed by sn; an entry exists from ConnectAsync until Close, an error or a disconnect
		/// removes it, so IsSessionAlive reports registration rather than a confirmed connection.
		/// </summary>
		private readonly IDictionary<string, SessionWrapper2> mSnSessionDictionary;

		private readonly object lockDidDisconnected = new object();
		private readonly object lockDidConnected = new object();
		private readonly object lockDidError = new object();
		private readonly object lockDidSessionDisconnected = new object();
		private readonly object lockIsSessionAlive = new object();
        
		private readonly object lockGetRequestQueue = new object();
        private readonly object lockGetPostQueue = new object();

		private readonly object lockAddSessionWrapper = new object();
		private readonly object lockGetSessionWrapper = new object();

		private Action<string, ConnectionInfo2> mDidDisconnected;
		private Action<string, ConnectionInfo2> mDidConnected;
		private Action<string, ConnectionInfo2, DetailDescription> mDidError;

		public SessionManager2()
		{
			mSnSessionDictionary = new Dictionary<string, SessionWrapper2>();
		}
            
		public void ConnectAsync(string sn, ConnectionInfo2 connectionInfo, bool isPrivate)
		{
			//Close it first, ensure reconnect can success
			SessionWrapper2 wrapper = GetSessionWrapper(sn);
            if (wrapper != null)
            {
		        // The old session takes the normal disconnect path, so subscribers get
		        // DidDisconnected for it before the new session is created.
		        DidSessionDisconnected(wrapper.Session);
            }

			NetworkSession2 session = null;
			try
			{
				// The disconnect handler starts as null and is hooked only in DidSessionConnected,
				// so a session that never connects reports through DidSessionError alone;
				// receiving starts automatically on connect.
				session = new NetworkSession2(sn, DidSessionConnected, DidSessionError, null, true,isPrivate);
				// Registered before connecting so Close and the queue getters work during the
				// connect; AddSessionWrapper ignores the sn if an entry already exists.
				AddSessionWrapper(sn, new SessionWrapper2(session, connectionInfo));
				SystemLogCtrl.Debug("new session" + sn);
				session.Tag = new ConnectionWrapper2(sn, connectionInfo);

                SystemLogCtrl.Debug("++++++++++++++++++++++++++++++++++++++++++++++++  " + connectionInfo.IpAddress + " " + connectionInfo.Port);
				session.AsyncConnnectTo(connectionInfo.IpAddress, connectionInfo.Port);
			}
            catch (Exception ex)
            {
                ex.ToString();

                SystemLogCtrl.Debug("++++++++++++++++++++++++++++++++++++++++++++++++    connectionInfo.Port == 16605");
                // Exceptions here are swallowed; details are logged only when the port is 16605.
                if (connectionInfo.Port == 16605)
                {
                    SystemLogCtrl.Error("发生了异常的SN：" + sn);
                    SystemLogCtrl.Error(ex.Message);
                }
            }
		}

		private void DidSessionConnected(NetworkSession2 session)
		{
			var inf = session.Tag as ConnectionWrapper2;
			// += combines this handler with any delegate already on the session rather than
			// replacing it.
			session.DidDisconnected += DidSessionDisconnected;
			// Usually a no-op because ConnectAsync already registered the sn; it re-adds the entry
			// if the sn was removed in the meantime.
			AddSessionWrapper(inf.Sn, new SessionWrapper2(session, inf.ConnectionInfo));
			if (null != mDidConnected)
			{
				mDidConnected(inf.Sn, inf.ConnectionInfo);
			}
		}

		private void DidSessionDisconnected(NetworkSession2 session)
		{
			lock (lockDidSessionDisconnected)
			{
				var inf = session.Tag as ConnectionWrapper2;
				// Close removes the entry and stops the session's heartbeat before subscribers are
				// notified.
				Close(inf.Sn);
				mSnSessionDictionary.Remove(inf.Sn);
				if (null != mDidDisconnected)
				{
					mDidDisconnected(inf.Sn, inf.ConnectionInfo);
				}
			}
		}

		private void DidSessionError(NetworkSession2 session, DetailDescription errDetail)
		{
			var inf = session.Tag as ConnectionWrapper2;
			Close(inf.Sn);
			mSnSessionDictionary.Remove(inf.Sn);
			if (null != mDidError)
			{
				mDidError(inf.Sn, inf.ConnectionInfo, errDetail);
			}
		}

		public bool Close(string sn)
		{
			// Returns false when no session is registered under sn; otherwise the entry is removed
			// before the heartbeat is released and the socket closed.
			SessionWrapper2 wrapper = GetSessionWrapper(sn);
			if (null != wrapper)
			{
				mSnSessionDictionary.Remove(sn);
				wrapper.Session.tryReleaseResource();
				wrapper.Session.Close();
				return true;
			}
			return false;
		}

		public bool IsSessionAlive(string sn)
		{
			lock (lockIsSessionAlive)
			{
				SessionWrapper2 wrapper;
				return mSnSessionDictionary.TryGetValue(sn, out wrapper);
			}
		}

		public RequestQueue GetRequestQueue(string sn)
		{
			lock (lockGetRequestQueue)
			{
				SessionWrapper2 wrapper = GetSessionWrapper(sn);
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
                SessionWrapper2 wrapper = GetSessionWrapper(sn);
                if (null != wrapper)
                {
                    return wrapper.Session.PostQueue;
                }
                return null;
            }
        }

		private void AddSessionWrapper(string sn, SessionWrapper2 wrapper)
		{
			lock (lockAddSessionWrapper)
			{
				if (null != wrapper)
				{
					// The first registration for an sn wins: a later wrapper for the same sn is
					// discarded, not swapped in.
					if (!mSnSessionDictionary.Keys.Contains(sn))
					{
						mSnSessionDictionary.Add(sn, wrapper);
					}
				}
			}
		}

		private SessionWrapper2 GetSessionWrapper(string sn)
		{
			lock (lockGetSessionWrapper)
			{
				SessionWrapper2 wrapper;
				if (mSnSessionDictionary.TryGetValue(sn, out wrapper))
				{
					return wrapper;
				}
				return null;
			}
		}
	}


}
