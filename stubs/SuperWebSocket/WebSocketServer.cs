// Stand-in for SuperWebSocket's WebSocketServer and WebSocketSession and SuperSocket's CloseReason and SessionHandler:
// only the members 005_DaemonService calls, over the shared core (WebSocketCore.cs).
using System;
using System.Net;
using WebSocketCore;

namespace SuperSocket.SocketBase
{
    public enum CloseReason
    {
        Unknown,
        ServerShutdown,
        ClientClosing,
        SocketError
    }

    public delegate void SessionHandler<TAppSession>(TAppSession session);

    public delegate void SessionHandler<TAppSession, TParam>(TAppSession session, TParam value);
}

namespace SuperWebSocket
{
    using SuperSocket.SocketBase;

    public class WebSocketSession
    {
        private readonly WsConnection connection;

        internal WebSocketSession(WsConnection connection)
        {
            this.connection = connection;
        }

        public IPEndPoint RemoteEndPoint { get { return connection.RemoteEndPoint; } }

        /// <summary>Sends the bytes as one binary frame.</summary>
        public void Send(byte[] data, int offset, int length)
        {
            connection.Send(2, data, offset, length);
        }
    }

    public class WebSocketServer : IDisposable
    {
        private WsListener listener;
        private volatile bool stopping;

        public event SessionHandler<WebSocketSession> NewSessionConnected;
        public event SessionHandler<WebSocketSession, byte[]> NewDataReceived;
        public event SessionHandler<WebSocketSession, CloseReason> SessionClosed;

        /// <summary>Binds to the given address ("Any" for every interface); false when the address is not one.</summary>
        public bool Setup(string ip, int port)
        {
            IPAddress address;
            if (string.Equals(ip, "Any", StringComparison.OrdinalIgnoreCase)) address = IPAddress.Any;
            else if (!IPAddress.TryParse(ip, out address)) return false;
            listener = new WsListener(address, port);
            listener.Error = (where, e) => Console.Error.WriteLine("SuperWebSocket " + where + ": " + e);
            listener.Accepted = c =>
            {
                WebSocketSession session = new WebSocketSession(c);
                c.Binary = data => NewDataReceived?.Invoke(session, data);
                // Any close not started by the client or by Stop is reported as SocketError here;
                // SuperSocket also has finer reasons such as TimeOut and ProtocolError.
                c.Closed = byClient => SessionClosed?.Invoke(session,
                    stopping ? CloseReason.ServerShutdown : byClient ? CloseReason.ClientClosing : CloseReason.SocketError);
                NewSessionConnected?.Invoke(session);
            };
            return true;
        }

        public bool Start()
        {
            if (listener == null) return false;
            stopping = false;
            listener.Start();
            return true;
        }

        public void Stop()
        {
            stopping = true;
            listener?.Stop();
        }

        public void Dispose()
        {
            Stop();
        }
    }
}
