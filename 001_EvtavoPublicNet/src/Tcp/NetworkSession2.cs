/*
 * Wraps a TCP session so that outgoing requests and posts, incoming responses and server posts,
 * and heartbeats are routed to their owners. A caller starts with AsyncConnnectTo, which connects
 * on a background task and reports failures through DidError. When the base session raises
 * OnConnected, the heartbeat timer and recorder start, receiving optionally begins, and
 * DidConnected fires. Incoming responses are matched by sequence in RequestQueue and delivered as
 * success or error. Incoming posts go either to the heartbeat recorder or to the PostQueue channel
 * for their what code. A disconnect or a heartbeat timeout releases the timer and recorder through
 * tryReleaseResource.
 */
using Evtavo.Platform.Global;
using Evtavo.Public.Net.Common;
using Nova.LCT.GigabitSystem.Log;
using System;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace Evtavo.Public.Net.Tcp
{
    /// <summary>
    /// 基于承载接口之上的，承载了应用请求的会话抽象。
    /// 还需要一个负责应答请求的东东。
    /// NetworkSession      :: breakdown  ==  heart beat version.
    /// VersionNetwork  :: safety, user Identity and heart beat version.
    /// </summary>
    public class NetworkSession2 : WiseTcpSession, INetwork
    {
        /// <summary>
        /// Response type values unpacked from param; OnResponse calls deliverSuccess for the first
        /// and deliverError for the second, and delivers nothing for any other type.
        /// </summary>
        private const byte TYPE_RESPONSE_OK = 00;
        private const byte TYPE_RESPONSE_ERR = 02;

        /// <summary>
        /// Serial given at construction, exposed as Sn and prefixed to this session's log lines.
        /// </summary>
        private readonly string mSn;

        /// <summary>
        /// Pending requests are looked up here by sequence when a response arrives.
        /// </summary>
        private readonly RequestQueue mRequestQueue;

        /// <summary>
        /// Maps a post's what code to the PostChannel that receives server posts of that kind.
        /// </summary>
        private readonly PostQueue mPostQueue;
        public RequestQueue RequestQueue
        {
            get { return mRequestQueue; }
        }

        public PostQueue PostQueue
        {
            get { return mPostQueue; }
        }

        private System.Action<NetworkSession2> mDidConnected;
        public System.Action<NetworkSession2> DidConnected
        {
            get { return mDidConnected; }
            set
            {
                // The setter takes a per-callback lock, while the getter and the event code read
                // the field directly.
                lock (lockDidConnected) { mDidConnected = value; }
            }
        }
        private readonly object lockDidConnected = new object();

        private System.Action<NetworkSession2, DetailDescription> mDidError;
        public System.Action<NetworkSession2, DetailDescription> DidError
        {
            get { return mDidError; }
            set
            {
                lock (lockDidError) { mDidError = value; }
            }
        }
        private readonly object lockDidError = new object();

        private System.Action<NetworkSession2> mDidDisconnected;
        public System.Action<NetworkSession2> DidDisconnected
        {
            get { return mDidDisconnected; }
            set
            {
                lock (lockDidDisconnected) { mDidDisconnected = value; }
            }
        }
        private readonly object lockDidDisconnected = new object();

        public object Tag { get; set; }

        /// <summary>
        /// Created on the first OnConnected and cleared by tryReleaseResource. Each heartbeat post
        /// from the server calls Refresh, and its timeout callback closes the session.
        /// </summary>
        private HeartBeatRecorder mHeartBeatRecorder;

        /// <summary>
        /// Calls sendHeartBeatTimerCallback every 5000 ms, with the first call 5000 ms after the
        /// timer is created.
        /// </summary>
        private System.Threading.Timer mSendHeartBeatTimer;

        /// <summary>
        /// When true, OnConnected calls StartReceiving; when false, OnConnected leaves receiving
        /// unstarted.
        /// </summary>
        private readonly bool mAutoReceivingData;

        public NetworkSession2(string sn, System.Action<NetworkSession2> didConnected,
            System.Action<NetworkSession2, DetailDescription> didError,
            System.Action<NetworkSession2> didDisconnected, bool autoReceivingData, bool isPrivate)
            : base(isPrivate)
        {
            mAutoReceivingData = autoReceivingData;
            mSn = sn;
            mDidConnected = didConnected;
            mDidError = didError;
            mDidDisconnected = didDisconnected;
            // Both queues are given this session in the constructor, so they exist before any
            // connect.
            mRequestQueue = new RequestQueue(this);
            mPostQueue = new PostQueue(this);
        }

        /// <summary>
        /// 获取Session的Sn值.
        /// </summary>
        public String Sn { get { return mSn; } }

        /// <summary>
        /// 异步连接网络....
        /// 连接失败时，最终决定是否退出APP应用
        /// </summary>
        public void AsyncConnnectTo(string hostname, int port)
        {
            // A null hostname returns at once, with no task started and no callback raised.
            if (hostname == null)
            {
                return;
            }
            // Codes: 0 on success, 1 for AlreadyDoneException, 2 for ObjectDisposedException, 3
            // for SocketException. Only a non-zero code raises DidError. Any other exception
            // leaves the result null, so no callback fires and the failure goes unreported.
            Task<DetailDescription> task = new Task<DetailDescription>(() => {
                DetailDescription detailDescription = null;
                try
                {
                    this.ConnectTo(hostname, port);
                    detailDescription = new DetailDescription("connect to:" + hostname + ":" + port, 0);
                }
                catch (SocketException e)
                {
                    detailDescription = new DetailDescription(e == null ? "" : e.ToString(), 3);
                }
                catch (AlreadyDoneException e)
                {
                    detailDescription = new DetailDescription(e == null ? "" : e.ToString(), 1);
                }
                catch (ObjectDisposedException e)
                {
                    detailDescription = new DetailDescription(e == null ? "" : e.ToString(), 2);
                }
                catch (Exception e)
                {
                    e.ToString();
                    detailDescription = null;
                }

                if (detailDescription != null)
                {
                    if (detailDescription.Code != 0)
                    {
                        if (mDidError != null)
                        {
                            mDidError(this, detailDescription);
                        }
                    }
                }
                return detailDescription;
            });
            // Starts on the default scheduler and returns at once; the caller never sees the
            // task's result.
            task.Start();
        }

        private readonly object mPerformRequestLock = new object();

        public void performRequest(IRequest jRequest)
        {
            // The send itself runs later on a thread-pool task. A null jRequest is ignored inside
            // that task.
            lock (mPerformRequestLock)
            {
                Task.Factory.StartNew(() => {
                    if (jRequest != null)
                    {
                        Request request = jRequest.Request;
                        // Action, Type and Arg are combined by JointArgument into the single int
                        // param. The data is sent from offset 0, and a negative return is only
                        // logged.
                        int ret = Request(request.Sequence, request.What, request.JointArgument(request.Action, request.Type, request.Arg), request.Data, 0, request.DataLength);
                        if (ret < 0)
                        {
                            SystemLogCtrl.Error("perforRequest() failed.");
                        }
                    }
                });
            }
        }

        protected override void OnResponse(int sequence, short what, int param, Byte[] buffer, int offset, int count)
        {
            // An unknown sequence produces only a warning log; no error is delivered.
            IRequest jRequest = mRequestQueue.GetRequestBy(sequence);
            if (jRequest != null)
            {
                byte type = NetworkResponse.ParseType(param);
                byte action = NetworkResponse.ParseAction(param);
                short arg = NetworkResponse.ParseArgument(param);

                NetworkResponse response = new NetworkResponse(what, action, arg, buffer, count);

                // Both branches deliver on a thread-pool task; only the else branch adds
                // PreferFairness.
                if (jRequest.IsResultInMain)
                {
                    Task.Factory.StartNew(() => {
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
                    Task task = new Task(() => {
                        if (type == TYPE_RESPONSE_OK)
                        {
                            jRequest.Request.deliverSuccess(response);
                        }
                        else if (type == TYPE_RESPONSE_ERR)
                        {
                            jRequest.Request.deliverError(response);
                        }
                    }, TaskCreationOptions.PreferFairness);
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
            // Sequence 0 with what 3 is the heartbeat shape that sendHeatBeatPacket also sends. If
            // no recorder exists, for example after a release, the packet falls through to
            // PostUpMessageByType like any other post.
            if (sequence == 0 && what == 3 && mHeartBeatRecorder != null)
            {
                //心跳包特殊处理。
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
            // A what code with no registered channel is dropped without a log. Only the argument
            // part of param is kept for posts.
            PostChannel jPost = mPostQueue.GetChannel(what);
            if (jPost != null)
            {
                short arg = NetworkResponse.ParseArgument(param);

                PostedInfo info = new PostedInfo(what, arg, buffer, count);
                // In main: on the application's UI thread (in place when there is no application).
                if (jPost.BindedPost.IsResultInMain)
                {
                    DispatcherHelper.InvokeAsync(() => { jPost.BindedPost.BasePost.deliverUpdate(info); });
                }
                else
                {
                    Task task = new Task(() => { jPost.BindedPost.BasePost.deliverUpdate(info); }, TaskCreationOptions.PreferFairness);
                    task.Start();
                }
            }
        }

        /// <summary>
        /// Null checks make repeated calls harmless, which matters because both onHeartBeatTimeout
        /// and OnDisconnected call this.
        /// </summary>
        public void tryReleaseResource()
        {
            if (mSendHeartBeatTimer != null)
            {
                this.mSendHeartBeatTimer.Dispose();
                this.mSendHeartBeatTimer = null;
            }
            if (mHeartBeatRecorder != null)
            {
                this.mHeartBeatRecorder.Cancel();
                this.mHeartBeatRecorder = null;
            }
        }

        private void onHeartBeatTimeout()
        {
            // Releasing first stops the timer and recorder before the socket is closed, so no
            // further heartbeats are posted to a closing session.
            tryReleaseResource();
            Close();
            SystemLogCtrl.Error(mSn + " : NetworkSession exception heart beat timout, so closed.");
        }

        /// <summary>
        /// Posts sequence 0, what 3 and arg 0, the same values OnPost checks for an incoming
        /// heartbeat.
        /// </summary>
        private void sendHeatBeatPacket()
        {
            //根据设计，这里不需要sequence
            Post(0, (short)3, 0);
        }

        private void sendHeartBeatTimerCallback(object obj)
        {
            sendHeatBeatPacket();
            SystemLogCtrl.Info(mSn + " : has send a heart beat");
        }

        private void StartHeartBeatRecorder()
        {
            // The null checks keep a second OnConnected from creating another recorder or timer
            // while the first ones are still alive.
            if (mHeartBeatRecorder == null)
            {
                mHeartBeatRecorder = new HeartBeatRecorder(onHeartBeatTimeout);
                mHeartBeatRecorder.Start();
            }
            if (mSendHeartBeatTimer == null)
            {
                mSendHeartBeatTimer = new System.Threading.Timer(sendHeartBeatTimerCallback, null, 5000, 5000);
            }
        }

        protected override void OnConnected()
        {
            StartHeartBeatRecorder();
            if (this.mAutoReceivingData)
            {
                StartReceiving();
            }
            // The callback is read after the heartbeat starts, so DidConnected observers see a
            // session that is already sending heartbeats.
            if (mDidConnected != null)
            {
                mDidConnected(this);
                SystemLogCtrl.Info(mSn + " : has DidConnected");
            }
        }

        protected override void OnDisconnected()
        {
            // Resources are released before DidDisconnected runs, so the callback can start a
            // reconnect without leftover timers.
            tryReleaseResource();
            if (mDidDisconnected != null)
            {
                mDidDisconnected(this);
                SystemLogCtrl.Error(mSn + " : Network Disconnected");
            }
        }

        private readonly object mPostLock = new object();

        public void performPost(IPost jPost)
        {
            // Unlike performRequest, this sends synchronously while holding mPostLock, using the
            // post's Id as the sequence. A negative return is only logged.
            lock (mPostLock)
            {
                if (jPost != null)
                {
                    BasePost bPost = jPost.BasePost;
                    int ret = Post(bPost.Id, bPost.What, bPost.Arg, bPost.Data, 0, bPost.DataLength);
                    if (ret < 0)
                    {
                        SystemLogCtrl.Error("performPost failed ret = " + ret);
                    }
                }
            }
        }
    }
}
