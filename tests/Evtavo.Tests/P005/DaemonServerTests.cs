using System;
using System.Diagnostics;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using DaemonService;
using Xunit;

namespace Evtavo.Tests.P005
{
    // J05.2 / J05.3: an app checks in to the daemon over a loopback websocket (Beta frame, what @25, body @31);
    // the watchdog kills and relaunches it when its connection drops, and leaves it alone once it checked out.
    [Collection("Daemon")]
    public class DaemonServerTests
    {
        private static byte[] Beta(int what, string json)
        {
            byte[] body = Encoding.UTF8.GetBytes(json);
            byte[] frame = new byte[Proto.BETA_PACKET_BODY_OFFSET + body.Length];
            BitConverter.GetBytes(Proto.BETA_PACKET_FLAG).CopyTo(frame, Proto.BETA_PACKET_FLAG_OFFSET);
            BitConverter.GetBytes((short)what).CopyTo(frame, Proto.BETA_PACKET_WHAT_OFFSET);
            body.CopyTo(frame, Proto.BETA_PACKET_BODY_OFFSET);
            return frame;
        }

        private static byte[] Receive(ClientWebSocket ws)
        {
            byte[] buffer = new byte[16];
            WebSocketReceiveResult r = ws.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None).Result;
            Array.Resize(ref buffer, r.Count);
            return buffer;
        }

        private static void Send(ClientWebSocket ws, byte[] frame)
        {
            ws.SendAsync(new ArraySegment<byte>(frame), WebSocketMessageType.Binary, true, CancellationToken.None).Wait();
        }

        /// <summary>Checks a sleeping child process in (and out when asked), drops the connection and says whether the child was killed.</summary>
        private static bool KilledOnDrop(int port, bool checkOut)
        {
            DaemonServer server = new DaemonServer();
            server.Open("127.0.0.1", port);
            Process child = Process.Start(new ProcessStartInfo("sleep", "30") { UseShellExecute = false });
            try
            {
                ClientWebSocket ws = new ClientWebSocket();
                ws.ConnectAsync(new Uri("ws://127.0.0.1:" + port), CancellationToken.None).Wait();
                Assert.Equal(new byte[] { 0 }, Receive(ws));
                string app = "{\"pid\":" + child.Id + ",\"name\":\"ViPlex Express.exe\",\"path\":\"x\",\"arguments\":\"-Restart\"}";
                Send(ws, Beta(Constant.Login, app));
                Assert.Equal(new byte[] { 1 }, Receive(ws));
                if (checkOut)
                {
                    Send(ws, Beta(Constant.Logout, app));
                    Thread.Sleep(300);
                }
                ws.Abort();
                return child.WaitForExit(3000);
            }
            finally
            {
                if (!child.HasExited) child.Kill();
                server.Close();
            }
        }

        [Fact]
        public void DroppedConnectionOfCheckedInAppKillsIt()
        {
            Assert.True(KilledOnDrop(18871, false));
        }

        [Fact]
        public void CheckedOutAppIsLeftAlone()
        {
            Assert.False(KilledOnDrop(18872, true));
        }

        [Fact]
        public void ParserReadsWhatAndBodyOfBetaFramesOnly()
        {
            Parser parser = new Parser();
            parser.parse(Beta(Constant.Logout, "{}"), out int what, out byte[] body);
            Assert.Equal(13, what);
            Assert.Equal("{}", Encoding.UTF8.GetString(body));
            byte[] other = Beta(Constant.Login, "{}");
            other[0] = 0x41;
            parser.parse(other, out what, out body);
            Assert.Equal(-1, what);
        }
    }
}
