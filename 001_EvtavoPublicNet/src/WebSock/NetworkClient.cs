/*
 * Sends requests to the daemon through the shared SimpleWebsocketClient and routes the responses
 * back. Request records the destination and queues the request, and performRequest packs it into a
 * Beta request frame. OnReceived looks the request up by sequence and delivers success or error
 * according to the type bits of arg.
 */
using Evtavo.Public.Net.Tcp;
using Evtavo.Public.Net.WebSock.Entity.Proto;
using Nova.LCT.GigabitSystem.Log;

namespace Evtavo.Public.Net.WebSock
{
    /// <summary>
    /// Requests over the daemon link (SimpleWebsocketClient): each goes out as a Beta request frame
    /// and its response frame, matched by sequence, reaches the request's callbacks (type 0 in arg
    /// bits 24-31 is success, 2 an error, as on a TCP session).
    /// </summary>
    public class NetworkClient : INetwork
    {
        /// <summary>
        /// This is the only instance, so its constructor subscribes OnReceived to the websocket
        /// client exactly once.
        /// </summary>
        private static readonly NetworkClient client = new NetworkClient();
        private readonly RequestQueue mRequestQueue;
        private readonly object lockRequest = new object();
        private int mDestination;

        private NetworkClient()
        {
            mRequestQueue = new RequestQueue(this);
            SimpleWebsocketClient.getClient().Received += OnReceived;
        }

        public static NetworkClient getClient()
        {
            return client;
        }

        public IRequest Request<T, S, E>(BaseObjectRequest<T, S, E> request)
        {
            // The lock keeps the destination and the queue entry paired. performRequest sends to
            // whatever destination the latest Request set.
            lock (lockRequest)
            {
                mDestination = request.Destination;
                return mRequestQueue.Add(request);
            }
        }

        public void performRequest(IRequest jRequest)
        {
            var request = jRequest.Request;
            // The ushort cast keeps only Arg's low 16 bits: type 2, action 5 and Arg -1 pack to
            // 0x0205FFFF. A failed send is only logged here.
            if (!SimpleWebsocketClient.getClient().Send(mDestination, (byte)PType.PTYPE_REQUEST, request.Sequence, request.What,
                    (request.Type << 24) | (request.Action << 16) | (ushort)request.Arg, request.Data, request.DataLength))
            {
                SystemLogCtrl.Error("NetworkClient performRequest failed.");
            }
        }

        public void performPost(IPost jPost)
        {
            SimpleWebsocketClient.getClient().Post(jPost);
        }

        private void OnReceived(int sequence, byte pType, short what, int arg, byte[] body)
        {
            // Posts and requests from the daemon are dropped. So are responses whose sequence has
            // no queued request.
            var jRequest = pType == (byte)PType.PTYPE_RESPONSE ? mRequestQueue.GetRequestBy(sequence) : null;
            if (jRequest == null) return;
            var response = new NetworkResponse(what, NetworkResponse.ParseAction(arg), NetworkResponse.ParseArgument(arg), body, body == null ? 0 : body.Length);
            var type = NetworkResponse.ParseType(arg);
            // Types other than 0 and 2 deliver nothing.
            if (type == 0)
            {
                jRequest.Request.deliverSuccess(response);
            }
            else if (type == 2)
            {
                jRequest.Request.deliverError(response);
            }
        }
    }
}
