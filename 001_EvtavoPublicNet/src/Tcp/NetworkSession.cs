/*
 * Runs a TCP session on top of WiseTcpSession and turns its raw traffic into request/response and
 * push messages. Requests are sent on a pool task by performRequest, and each response is matched
 * to its request in the RequestQueue by sequence and delivered as success or error by the type
 * byte of its parameter; unsolicited posts are routed by their what value to a channel in the
 * PostQueue. On connection a heartbeat is sent every 5 s and a HeartBeatRecorder watches for the
 * peer's heartbeat, closing the session when it stays silent. Outcomes reach callers through
 * DidConnected, DidError and DidDisconnected.
 */
using System;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

using Nova.LCT.GigabitSystem.Log;

using Evtavo.Platform.Global;
using Evtavo.Public.Diagnostic;
using Evtavo.Public.Net.Common;

namespace Evtavo.Public.Net.Tcp
{
    /// <summary>
    /// 基于物理Session之上的逻辑NetworkSession,作为进行新的协议和数据交互最底层，原代码Session指相当于物理层Session上操作
    /// </summary>
    public class NetworkSession : WiseTcpSession,INetwork
    {
        /// <summary>
        /// Values of the type byte in a response parameter; OnResponse passes type 0 to
        /// deliverSuccess, type 2 to deliverError, and drops any other type without a callback.
        /// </summary>
        private const byte TYPE_RESPONSE_OK = 0;
        private const byte TYPE_RESPONSE_ERR = 2;

        private readonly string mSn;
        private readonly RequestQueue mRequestQueue;

        private readonly PostQueue mPostQueue;

        private readonly object lockDidConnected = new object();
        private Action<NetworkSession> mDidConnected;

        private readonly object lockDidError = new object();
        private Action<NetworkSession, DetailDescription> mDidError;

        private readonly object lockDidDisconnected = new object();
        private Action<NetworkSession> mDidDisconnected;

        /// <summary>
        /// Both heartbeat objects are created in StartHeartBeatRecorder on connection and disposed
        /// and nulled in tryReleaseResource, so the next connection builds fresh ones.
        /// </summary>
        private HeartBeatRecorder mHeartBeatRecorder;
        private Timer mSendHeartBeatTimer;
        private object mTag;
        /// <summary>
        /// When true, OnConnected calls StartReceiving as soon as the connection is up; when false
        /// it does not.
        /// </summary>
        private bool mAutoReceivingData;

        public RequestQueue RequestQueue
        {
            get
            {
                return mRequestQueue;
            }
        }

        public PostQueue PostQueue
        {
            get
            {
                return mPostQueue;
            }
        }

        public Action<NetworkSession> DidConnected
        {
            get => mDidConnected;
            set
            {
                lock (lockDidConnected)
                {
                    mDidConnected = value;
                }
            }
        }

        public Action<NetworkSession, DetailDescription> DidError
        {
            get => mDidError;
            set
            {
                lock (lockDidError)
                {
                    mDidError = value;
                }
            }
        }

        public Action<NetworkSession> DidDisconnected
        {
            get => mDidDisconnected;
            set
            {
                lock (lockDidDisconnected)
                {
                    mDidDisconnected = value;
                }
            }
        }
        public object Tag { get => mTag; set => mTag = value; }

        private readonly object mPerformRequestLock = new object();

        private readonly object mPostLock = new object();

        public NetworkSession(string sn, Action<NetworkSession> didConnected, Action<NetworkSession, DetailDescription> didError,
            Action<NetworkSession> didDisconnected, bool autoReceivingData,bool isPrivate) : base(isPrivate)
        {
            mAutoReceivingData = autoReceivingData;
            mSn = sn;
            mDidConnected = didConnected;
            mDidError = didError;
            mDidDisconnected = didDisconnected;
            mRequestQueue = new RequestQueue(this);
            mPostQueue = new PostQueue(this);
        }

        public string Sn
        {
            get
            {
                return mSn;
            }
        }


        /// <summary>
        /// 新开线程连接hostname,port；连接响应应在DidConnected 或DidError处理
        /// </summary>
        /// <param name="hostname"></param>
        /// <param name="port"></param>
        public void AsyncConnnectTo(string hostname, int port)
        {
            // A null hostname returns at once, with no connection attempt and no callback.
            if (hostname == null) return;
            var task = new Task<DetailDescription>(() =>
            {
                DetailDescription descr = null;
                try
                {
                    this.ConnectTo(hostname, port);
                    descr = new DetailDescription("connect to:" + hostname + ":" + port, (int)DetailDescription.ConnectionErrorCode.OK);
                }
                catch (SocketException e)
                {
                    descr = new DetailDescription((e == null ? "" : e.ToString()), (int)DetailDescription.ConnectionErrorCode.SOCKET_ERROR);
                }
                catch (AlreadyDoneException e)
                {
                    descr = new DetailDescription((e == null ? "" : e.ToString()), (int)DetailDescription.ConnectionErrorCode.SESSION_AREADY_CONNECTED);
                }
                catch (ObjectDisposedException e)
                {
                    descr = new DetailDescription((e == null ? "" : e.ToString()), (int)DetailDescription.ConnectionErrorCode.SOCKET_DISPOSED);
                }
                catch (Exception ex)
                {
                    descr = new DetailDescription(ex.ToString(), (int)DetailDescription.ConnectionErrorCode.SOCKET_ERROR);
                }
                // Only failures reach DidError; success is reported through OnConnected and
                // DidConnected. An exception of any other type is reported as a socket error.
                if (descr != null && descr.Code != (int)DetailDescription.ConnectionErrorCode.OK)
                {
                    if (mDidError != null)
                    {
                        mDidError(this, descr);
                    }
                }
                return descr;
            });
            // The connect runs on a pool task, so this method returns before the outcome is known.
            task.Start();
        }

        public void performRequest(IRequest jRequest)
        {
            // The lock only covers scheduling the task; the send itself runs later on a pool
            // thread, so requests are not guaranteed to go out in call order, and a failed send is
            // only logged, not reported to the caller.
            lock (mPerformRequestLock)
            {
                Task.Factory.StartNew(() => {
                    if (jRequest != null)
                    {
                        var request = jRequest.Request;
                        // Action, type and arg are packed into one int parameter by JointArgument;
                        // a negative result from Request counts as failure.
                        if (this.Request(request.Sequence, request.What,
                                request.JointArgument(request.Action, request.Type, request.Arg), request.Data, 0, request.DataLength) < 0)
                        {
                            SystemLogCtrl.Error("perforRequest() failed.");
                        }
                    }
                });
            }

        }

        protected override void OnResponse(int sequence, short what, int param, byte[] buffer, int offset, int count)
        {
            // The response's sequence selects the pending request; an unknown sequence is only
            // logged as a warning.
            var jRequest = mRequestQueue.GetRequestBy(sequence);
            if (jRequest != null)
            {
                var type = NetworkResponse.ParseType(param);
                var action = NetworkResponse.ParseAction(param);
                var arg = NetworkResponse.ParseArgument(param);
                var response = new NetworkResponse(what, action, arg, buffer, count);
                // Both branches hand delivery to a new task, so the callbacks do not run on the
                // receiving thread; the type byte then picks success or error.
                if (jRequest.IsResultInMain)
                {
                    Task.Factory.StartNew(() =>
                    {
                        if (type == TYPE_RESPONSE_OK)
                        {
                            jRequest.Request.deliverSuccess(response);
                        }
                        else if (type == TYPE_RESPONSE_ERR)
                        {
                            jRequest.Request.deliverError(response);
                        }
                    });
                }
                else
                {
                    Task t = new Task(() => {
                        if (type == TYPE_RESPONSE_OK)
                        {
                            jRequest.Request.deliverSuccess(response);
                        }
                        else if (type == TYPE_RESPONSE_ERR)
                        {
                            jRequest.Request.deliverError(response);
                        }
                    },TaskCreationOptions.PreferFairness);
                    t.Start();
                }
            }
            else {
                SystemLogCtrl.Warn("could not find on sequence:" + sequence);
            }
        }

        protected override void OnPost(int sequence, short what, int param, byte[] buffer, int offset, int count)
        {
            // heart beat will auto refrsh in low layer
            if (sequence == 0 && what == 3 && mHeartBeatRecorder != null)
            {
                // A post with sequence 0 and what 3 has the same shape as the packet
                // sendHeatBeatPacket sends; it only refreshes the recorder and is not passed to
                // any channel.
                mHeartBeatRecorder.Refresh();
                SystemLogCtrl.Debug(mSn + " : heart beat auto refresh()");
                return;
            }

            // Every other post, and a heartbeat arriving while no recorder exists, goes to the
            // channel registered for its what value.
            PostUpMessageByType(sequence, what, param, buffer, count);
        }

        private void PostUpMessageByType(int sequence, short what, int param, byte[] buffer, int count)
        {
            // Channels are keyed by what; a post with no registered channel is dropped without a
            // log.
            var iRequest = mPostQueue.GetChannel(what);
            if (iRequest != null)
            {
                var type = NetworkResponse.ParseType(param);
                var action = NetworkResponse.ParseAction(param);
                var arg = NetworkResponse.ParseArgument(param);
                var response = new PostedInfo(what, arg, buffer, count);
                // In main: on the application's UI thread (in place when there is no application).
                if (iRequest.BindedPost.IsResultInMain)
                {
                    DispatcherHelper.InvokeAsync(() =>
                    {
                        iRequest.BindedPost.BasePost.deliverUpdate(response);
                    });
                }
                else
                {
                    Task t = new Task(()=> {
                        iRequest.BindedPost.BasePost.deliverUpdate(response);
                    }, TaskCreationOptions.PreferFairness);
                    t.Start();
                }

            }
        }

        /// <summary>
        /// Called from OnDisconnected and onHeartBeatTimeout; once both fields are null, another
        /// call does nothing.
        /// </summary>
        public void tryReleaseResource()
        {
            if (mSendHeartBeatTimer != null)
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
            // Timers are released before Close, so no further heartbeat is sent or checked on the
            // closing socket.
            tryReleaseResource();

            this.Close();
            SystemLogCtrl.Error(mSn + " : NetworkSession exception heart beat timout, so closed.");
        }

        private int sendHeatBeatPacket()
        {
            // Heartbeat packet: sequence 0, what 3, no payload, the shape OnPost treats as a
            // heartbeat from the peer.
            return this.Post(0, 3, 0);
        }

        private void sendHeartBeatTimerCallback(object obj)
        {
            this.sendHeatBeatPacket();
            SystemLogCtrl.Info(mSn + " : has send a heart beat");
        }

        private void StartHeartBeatRecorder()
        {
            if (null == mHeartBeatRecorder)
            {
                mHeartBeatRecorder = new HeartBeatRecorder(onHeartBeatTimeout);
                mHeartBeatRecorder.Start();
            }


            if (mSendHeartBeatTimer == null)
            {
                // First heartbeat 5 s after connection, then every 5 s, the same period as the
                // recorder's checks.
                mSendHeartBeatTimer = new Timer(sendHeartBeatTimerCallback, null,
                                                                    5000,
                                                                    5000);
            }
        }

        protected override void OnConnected()
        {
            // Order on connection: heartbeat timers, then receiving when auto-receiving was
            // requested, then the DidConnected callback.
            StartHeartBeatRecorder();
            if (mAutoReceivingData)
            {
                StartReceiving();
            }
            if (mDidConnected != null)
            {
                mDidConnected(this);
                SystemLogCtrl.Info(mSn + " : has DidConnected");
            }
        }

        protected override void OnDisconnected()
        {
            // Timers are released before DidDisconnected runs, so the callback sees a session with
            // no heartbeat running.
            tryReleaseResource();
            if (mDidDisconnected != null)
            {
                mDidDisconnected(this);
                SystemLogCtrl.Error(mSn + " : Network Disconnected");
            }
        }

        public void performPost(IPost jPost)
        {
            // Unlike performRequest, the post is written on the caller's thread while holding
            // mPostLock, so posts go out one at a time; a negative code is only logged.
            lock (mPostLock)
            {
                if (jPost != null)
                {
                    var code = this.Post(jPost.BasePost.Id, jPost.BasePost.What, jPost.BasePost.Arg, jPost.BasePost.Data, 0,
                        jPost.BasePost.DataLength);
                    if (code < 0)
                    {
                        SystemLogCtrl.Error("performPost failed ret = " + code);
                    }
                }
            }
        }
    }
}
