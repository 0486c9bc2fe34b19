/*
 * Runs one TCP session on top of WiseTcpSession: it connects on a background task, sends requests
 * and posts, and routes incoming frames back to whoever asked for them. Replies are matched to
 * pending requests by sequence number through RequestQueue, and unsolicited posts are matched by
 * message id through PostQueue; both are delivered on thread-pool tasks. Once connected it sends a
 * heartbeat post every five seconds and refreshes a HeartBeatRecorder on each heartbeat it
 * receives, and the recorder's timeout callback releases the timers and closes the socket.
 * Connect, error and disconnect outcomes go out through the three callbacks supplied at
 * construction.
 */
using System;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Nova.LCT.GigabitSystem.Log;
using Evtavo.Public.Json;
using Evtavo.Public.Net.Common;

namespace Evtavo.Public.Net.Tcp
{
    public class NetworkSession2 : WiseTcpSession, INetwork
	{
		/// <summary>
		/// Type codes parsed from a reply's param: 0 routes to deliverSuccess and 2 to
		/// deliverError, and any other type is dropped without delivery.
		/// </summary>
		private const byte TYPE_RESPONSE_OK = 0;
		private const byte TYPE_RESPONSE_ERR = 2;

		private readonly string mSn;
		private readonly RequestQueue mRequestQueue;
        private readonly PostQueue mPostQueue;

		private Action<NetworkSession2> mDidConnected;
		private Action<NetworkSession2, DetailDescription> mDidError;
		private Action<NetworkSession2> mDidDisconnected;

		private readonly object lockDidConnected = new object();
		private readonly object lockDidError = new object();
		private readonly object lockDidDisconnected = new object();
        
		/// <summary>
		/// Both heartbeat fields are created together in StartHeartBeatRecorder and nulled together
		/// in tryReleaseResource, so null means the heartbeat is not running.
		/// </summary>
		private HeartBeatRecorder mHeartBeatRecorder;
		private Timer mSendHeartBeatTimer;
		private readonly object mPerformRequestLock = new object();
        private readonly object mPostLock = new object();

        /// <summary>
        /// When true, OnConnected starts receiving at once; when false, this class never starts
        /// receiving itself.
        /// </summary>
        private readonly bool mAutoReceivingData;


		// For Customer Use to record more info.
		public object Tag { get; set; }

		public NetworkSession2(string sn, Action<NetworkSession2> didConnected, Action<NetworkSession2, DetailDescription> didError, Action<NetworkSession2> didDisconnected, bool autoReceivingData, bool isPrivate)
			: base(isPrivate)
		{
            mAutoReceivingData = autoReceivingData;
            mSn = sn;
			mDidConnected = didConnected;
			mDidError = didError;
			mDidDisconnected = didDisconnected;
			mRequestQueue = new RequestQueue(this);
            mPostQueue = new PostQueue(this);
		}

		public RequestQueue RequestQueue
		{
			get { return mRequestQueue; }
		}

        public PostQueue PostQueue
        {
            get { return mPostQueue; }
        }

        public string Sn
		{
			get { return mSn; }
		}

		/// <summary>
		/// Each setter swaps the delegate under its own lock, while the getter reads the field
		/// without locking.
		/// </summary>
		public Action<NetworkSession2> DidConnected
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

		public Action<NetworkSession2, DetailDescription> DidError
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

		public Action<NetworkSession2> DidDisconnected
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


		/// <summary>
		///  异步连接,设置异步回调
		/// </summary>
		/// <param name="hostname">主机名：ip地址</param>
		/// <param name="port">端口号</param>
		public void AsyncConnnectTo(string hostname, int port)
		{
			// A null hostname is ignored: no task is started and no callback fires.
			if (null == hostname)
			{
				return;
			}

            // The task is not returned or awaited, so callers learn of failures only through
            // mDidError.
            var task = new Task<DetailDescription>(() =>
			{
				DetailDescription detail = null;
				try
				{
					ConnectTo(hostname, port);
					// Code 0 marks success and is never passed to mDidError.
					detail = new DetailDescription("connect to:" + hostname + ":" + port, 0);
				}
				catch (SocketException ex)
				{
					// Failures map to codes 3 for socket errors, 1 for AlreadyDoneException and 2
					// for a disposed object.
					detail = new DetailDescription(ex + "", 3);
				}
				catch (AlreadyDoneException ex)
				{
					detail = new DetailDescription(ex + "", 1);
				}
				catch (ObjectDisposedException ex)
				{
					detail = new DetailDescription(ex + "", 2);
				}
				catch (Exception ex)
				{
					// Any other exception leaves detail null, so it is swallowed and no error
					// callback fires.
					ex.ToString();
					detail = null;
				}
				if (null != detail && detail.Code != 0 && null != mDidError)
				{
					mDidError(this, detail);
				}
				return detail;
			});
			task.Start();
		}

		public void performRequest(IRequest jRequest)
		{
			// The lock covers only scheduling the task, and the Request call runs later on a pool
			// thread, so this lock does not order sends from concurrent callers.
			lock (mPerformRequestLock)
			{
                Task.Factory.StartNew(() =>
				{
					if (jRequest != null)
					{
						Request request = jRequest.Request;
						// JointArgument packs action, type and arg into the int param, and
						// OnResponse reads type, action and arg back out of param with the
						// NetworkResponse parsers.
						int ret = Request(request.Sequence, request.What,
							request.JointArgument(request.Action, request.Type, request.Arg),
							request.Data, 0, request.DataLength);
						// A negative return means the send failed; it is only logged, and the
						// request gets no error delivery here.
						if (ret < 0)
						{
							SystemLogCtrl.Error("perforRequest() failed.");
						}

					}
				}
				);
			}
		}

		protected override void OnResponse(int sequence, short what, int param, byte[] buffer, int offset, int count)
		{
			// Replies are matched to the waiting request by sequence; an unknown sequence is
			// logged and the frame dropped.
			IRequest request = mRequestQueue.GetRequestBy(sequence);
			if (null != request)
			{
				byte type = NetworkResponse.ParseType(param);
				byte action = NetworkResponse.ParseAction(param);
				short arg = NetworkResponse.ParseArgument(param);

				NetworkResponse response = new NetworkResponse(what, action, arg, buffer, count);
				// Both branches deliver on a thread-pool task; IsResultInMain only chooses default
				// scheduling or PreferFairness.
				if (request.IsResultInMain)
				{
                    
                    Task.Factory.StartNew(() =>
                    {
                        /* 结果的交值方式为：TYPE_RESPONSE_OK，TYPE_RESPONSE_ERR */
                        if (type == TYPE_RESPONSE_OK)
                        {
                            request.Request.deliverSuccess(response);
                        }
                        else if (type == TYPE_RESPONSE_ERR)
                        {
                            request.Request.deliverError(response);
                        }
                    });
				}
				else
				{
				    var task = new Task(() =>
				    {
				        if (type == TYPE_RESPONSE_OK)
				        {
				            request.Request.deliverSuccess(response);
				        }
				        else if (type == TYPE_RESPONSE_ERR)
				        {
				            request.Request.deliverError(response);
				        }
				    },TaskCreationOptions.PreferFairness);
				    task.Start();
				}

			}
			else
			{
				SystemLogCtrl.Warn("could not find on sequence:" + sequence);
			}
		}

        protected override void OnPost(int sequence, short what, int param, byte[] buffer, int offset, int count)
        {
            // Incoming heartbeats are recognised by sequence 0 plus the HeartBeat id; when no
            // recorder exists, such a frame falls through to normal post routing.
            if (sequence == 0 && what == (short)MessageDefine.HeartBeat && null != mHeartBeatRecorder)
            {
                mHeartBeatRecorder.Refresh();
                SystemLogCtrl.Debug(mSn + " : heart beat auto refresh()");
            }
            else
            {
                PostUpMessageByType(what, param, buffer, count);
            }
        }

        private void PostUpMessageByType(short what, int param, byte[] buffer, int count)
        {
            // Posts are routed by message id to the channel registered in PostQueue; ids with no
            // channel are dropped without logging.
            PostChannel request = mPostQueue.GetChannel(what);
            if (null != request)
            {
                short arg = NetworkResponse.ParseArgument(param);
                PostedInfo response = new PostedInfo(what, arg, buffer, count);
                if (request.BindedPost.IsResultInMain)
                {
                    
                    Task.Factory.StartNew(() => request.BindedPost.BasePost.deliverUpdate(response));
                }
                else
                {
				    var task = new Task(() => request.BindedPost.BasePost.deliverUpdate(response),TaskCreationOptions.PreferFairness);
                    task.Start();
                }
            }
        }

		/// <summary>
		/// Safe to call repeatedly, because each resource is disposed only if present and then
		/// nulled, which lets disconnect, timeout and SessionManager2.Close all call it.
		/// </summary>
		public void tryReleaseResource()
		{
			if (null != mSendHeartBeatTimer)
			{
				mSendHeartBeatTimer.Dispose();
				mSendHeartBeatTimer = null;
			}

			if (null != mHeartBeatRecorder)
			{
				mHeartBeatRecorder.Cancel();
				mHeartBeatRecorder = null;
			}
		}

		private void onHeartBeatTimeout()
		{
			// Releasing first stops the send timer, so no heartbeat is posted on the socket being
			// closed.
			tryReleaseResource();
			Close();
			SystemLogCtrl.Error(mSn + " : NetworkSession exception heart beat timout, so closed.");
		}

		private void sendHeatBeatPacket()
		{
            // Heartbeats go out with sequence 0, the same sequence OnPost checks for incoming
            // heartbeats.
            Post(0, (short)MessageDefine.HeartBeat, 0);
		}

		private void sendHeartBeatTimerCallback(Object obj)
		{
			sendHeatBeatPacket();
			SystemLogCtrl.Info(mSn + " : has send a heart beat");
		}

		private void StartHeartBeatRecorder()
		{
			if (null == mHeartBeatRecorder)
			{
				mHeartBeatRecorder = new HeartBeatRecorder(onHeartBeatTimeout);
				mHeartBeatRecorder.Start();
			}

			if (null == mSendHeartBeatTimer)
			{
				// The first heartbeat goes out 5000 ms after connect, then every 5000 ms until
				// tryReleaseResource disposes the timer.
				mSendHeartBeatTimer = new Timer(sendHeartBeatTimerCallback, null,
					5000, 5000);
			}
		}

		protected override void OnConnected()
		{
            // The recorder is created before receiving starts, so the first incoming heartbeat
            // already finds a recorder to refresh in OnPost.
            StartHeartBeatRecorder();
		    if (mAutoReceivingData)
		    {
		        StartReceiving();
		    }
			if (null != mDidConnected)
			{
				mDidConnected(this);
				SystemLogCtrl.Info(mSn + " : has DidConnected");
			}
		}

		protected override void OnDisconnected()
		{
			// Heartbeat resources are released even when no disconnect callback is set.
			tryReleaseResource();

			if (null != mDidDisconnected)
			{
				mDidDisconnected(this);
                SystemLogCtrl.Error(mSn + " : Network Disconnected");
			}
		}


        public void performPost(IPost jPost)
        {
            // Unlike performRequest, the send happens synchronously while holding mPostLock, so
            // concurrent posts are serialized; the post's Id is used as the sequence.
            lock (mPostLock)
            {
                if (jPost != null)
                {
                    int ret = Post(jPost.BasePost.Id, jPost.BasePost.What, jPost.BasePost.Arg,
                        jPost.BasePost.Data, 0, jPost.BasePost.DataLength);
                    if (ret < 0)
                    {
                        SystemLogCtrl.Error("performPost failed ret = " + ret);
                    }
                }
            }
        }
    }
}
