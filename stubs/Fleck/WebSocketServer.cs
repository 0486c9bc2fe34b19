// Stand-in for Fleck's WebSocketServer, IWebSocketConnection, FleckLog and LogLevel: only the members that
// 015_EvtavoPlatformWebSocket calls, over the shared core (stubs/SuperWebSocket/WebSocketCore.cs).
using System;
using System.Net;
using WebSocketCore;

namespace Fleck
{
    public enum LogLevel
    {
        Debug,
        Info,
        Warn,
        Error
    }

    public static class FleckLog
    {
        public static LogLevel Level = LogLevel.Info;

        internal static void Write(LogLevel level, string message)
        {
            if (level >= Level) Console.WriteLine(DateTime.Now + " [" + level + "] " + message);
        }
    }

    public interface IWebSocketConnectionInfo
    {
        Guid Id { get; }
    }

    public interface IWebSocketConnection
    {
        Action OnOpen { get; set; }
        Action OnClose { get; set; }
        Action<string> OnMessage { get; set; }
        IWebSocketConnectionInfo ConnectionInfo { get; }
        void Send(string message);
    }

    internal class WebSocketConnection : IWebSocketConnection, IWebSocketConnectionInfo
    {
        private readonly WsConnection connection;

        public WebSocketConnection(WsConnection connection)
        {
            this.connection = connection;
            Id = Guid.NewGuid();
            connection.Text = text => OnMessage?.Invoke(text);
            connection.Closed = byClient => OnClose?.Invoke();
        }

        public Action OnOpen { get; set; }
        public Action OnClose { get; set; }
        public Action<string> OnMessage { get; set; }
        public IWebSocketConnectionInfo ConnectionInfo { get { return this; } }
        public Guid Id { get; private set; }

        public void Send(string message)
        {
            connection.SendText(message);
        }
    }

    public class WebSocketServer
    {
        private readonly Uri location;
        private WsListener listener;

        /// <summary>location is "ws://host:port"; the server listens on that host's address.</summary>
        public WebSocketServer(string location)
        {
            this.location = new Uri(location);
        }

        public void Start(Action<IWebSocketConnection> config)
        {
            IPAddress address;
            if (!IPAddress.TryParse(location.Host, out address))
                address = location.IsLoopback ? IPAddress.Loopback : IPAddress.Any;
            listener = new WsListener(address, location.Port);
            listener.Error = (where, e) => FleckLog.Write(LogLevel.Error, where + ": " + e);
            listener.Accepted = c =>
            {
                FleckLog.Write(LogLevel.Debug, "client connected from " + c.RemoteEndPoint);
                WebSocketConnection socket = new WebSocketConnection(c);
                config(socket);
                socket.OnOpen?.Invoke();
            };
            listener.Start();
            FleckLog.Write(LogLevel.Info, "server started at " + location);
        }
    }
}
