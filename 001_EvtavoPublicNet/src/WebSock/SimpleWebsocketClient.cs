using System;
using System.Configuration;
using System.Net.WebSockets;
using System.Threading;
using Evtavo.Public.Net.Tcp;
using Evtavo.Public.Util;
using Evtavo.Public.Net.WebSock.Entity.Proto;
using Nova.LCT.GigabitSystem.Log;

namespace Evtavo.Public.Net.WebSock
{
    /// <summary>
    /// The websocket link to the local daemon service (005), at ws://SimpleIP:SimplePort, the keys of
    /// the daemon's own config, read from this program's config (default 127.0.0.1:8899, as the daemon ships).
    /// Every message is one binary Beta frame, little-endian:
    /// 0 flag 0x4E56 (short), 2 total length (int), 6 header length 11 (short), 8 header type
    /// (byte, 1 common), 9 destination (int), 13 source (int), 17 type (short 0), 19 reserved (byte),
    /// 20 sequence (int), 24 pType (byte: 1 request, 2 response, 3 post), 25 what (short),
    /// 27 arg (int: type bits 24-31, action bits 16-23, param bits 0-15), 31 body (JSON, UTF-8).
    /// </summary>
    public class SimpleWebsocketClient
    {
        public const int BETA_BODY_OFFSET = 31;
        private static readonly SimpleWebsocketClient client = new SimpleWebsocketClient();
        private readonly object lockSend = new object();
        private ClientWebSocket socket;

        /// <summary>
        /// A Beta frame came in: sequence, pType, what, arg, body (null when empty).
        /// </summary>
        public event Action<int, byte, short, int, byte[]> Received;

        public static SimpleWebsocketClient getClient()
        {
            return client;
        }

        public bool IsConnected
        {
            get { return socket != null && socket.State == WebSocketState.Open; }
        }

        /// <summary>
        /// Connects when not connected yet and then calls onConnected; an open connection is left as it is,
        /// so onConnected runs once per connection made. A failed connect only logs.
        /// </summary>
        public void Connect(System.Action onConnected)
        {
            try
            {
                if (!IsConnected)
                {
                    var ip = ConfigurationManager.AppSettings["SimpleIP"] ?? "127.0.0.1";
                    var port = ConfigurationManager.AppSettings["SimplePort"] ?? "8899";
                    var ws = new ClientWebSocket();
                    ws.ConnectAsync(new Uri("ws://" + ip + ":" + port), CancellationToken.None).Wait(5000);
                    if (ws.State != WebSocketState.Open)
                    {
                        ws.Abort();
                        return;
                    }
                    socket = ws;
                    new Thread(() => ReceiveLoop(ws)) { IsBackground = true }.Start();
                    onConnected?.Invoke();
                }
            }
            catch (Exception ex)
            {
                SystemLogCtrl.Error("SimpleWebsocketClient connect:" + ex.Message);
            }
        }

        public void Post(IPost post)
        {
            var bp = post.BasePost;
            Send(bp.Id, (byte)PType.PTYPE_POST, 0, bp.What, bp.Arg, bp.Data, bp.DataLength);
        }

        /// <summary>
        /// Sends one Beta frame; returns false when not connected or the send failed.
        /// </summary>
        public bool Send(int destination, byte pType, int sequence, short what, int arg, byte[] body, int count)
        {
            var frame = new byte[BETA_BODY_OFFSET + count];
            XBitConverter.ShortToBytes(frame, 0, 0x4E56);
            XBitConverter.IntToBytes(frame, 2, frame.Length);
            XBitConverter.ShortToBytes(frame, 6, 11);
            frame[8] = (byte)HeaderType.HEADERTYPE_COMMON;
            XBitConverter.IntToBytes(frame, 9, destination);
            XBitConverter.IntToBytes(frame, 20, sequence);
            frame[24] = pType;
            XBitConverter.ShortToBytes(frame, 25, what);
            XBitConverter.IntToBytes(frame, 27, arg);
            if (count > 0)
            {
                Array.Copy(body, 0, frame, BETA_BODY_OFFSET, count);
            }
            try
            {
                lock (lockSend)
                {
                    socket.SendAsync(new ArraySegment<byte>(frame), WebSocketMessageType.Binary, true, CancellationToken.None).Wait();
                }
                return true;
            }
            catch (Exception ex)
            {
                SystemLogCtrl.Error("SimpleWebsocketClient send:" + ex.Message);
                return false;
            }
        }

        private void ReceiveLoop(ClientWebSocket ws)
        {
            var buffer = new byte[64 * 1024];
            try
            {
                while (ws.State == WebSocketState.Open)
                {
                    int count = 0;
                    WebSocketReceiveResult result;
                    do
                    {
                        result = ws.ReceiveAsync(new ArraySegment<byte>(buffer, count, buffer.Length - count), CancellationToken.None).Result;
                        count += result.Count;
                    } while (!result.EndOfMessage && count < buffer.Length);
                    if (result.MessageType == WebSocketMessageType.Close) break;
                    // Short messages (the daemon's one-byte acknowledgements) carry no frame.
                    if (count < BETA_BODY_OFFSET || BitConverter.ToInt16(buffer, 0) != 0x4E56) continue;
                    byte[] body = null;
                    if (count > BETA_BODY_OFFSET)
                    {
                        body = new byte[count - BETA_BODY_OFFSET];
                        Array.Copy(buffer, BETA_BODY_OFFSET, body, 0, body.Length);
                    }
                    Received?.Invoke(BitConverter.ToInt32(buffer, 20), buffer[24], BitConverter.ToInt16(buffer, 25), BitConverter.ToInt32(buffer, 27), body);
                }
            }
            catch (Exception ex)
            {
                SystemLogCtrl.Warn("SimpleWebsocketClient receive:" + ex.Message);
            }
        }
    }
}
