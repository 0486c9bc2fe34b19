using System;
using System.Diagnostics;
using System.IO;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using DaemonService;
using Xunit;

namespace Evtavo.Tests.P005
{
    // An app checks in to the daemon over a loopback websocket (Beta frame, what @25, body @31);
    // the watchdog kills and relaunches it when its connection drops, and leaves it alone once it checked out;
    // a relaunch that fails leaves no entry behind that would kill the app's next check-in;
    // restart-all launches only a path an app checked in from; the log takes writes from two threads at once.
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

        private static string App(Process child)
        {
            return "{\"pid\":" + child.Id + ",\"name\":\"ViPlex Express.exe\",\"path\":\"x\",\"arguments\":\"-Restart\"}";
        }

        /// <summary>Connects and checks the child process in; the daemon has answered the check-in.</summary>
        private static ClientWebSocket CheckIn(int port, Process child)
        {
            ClientWebSocket ws = new ClientWebSocket();
            ws.ConnectAsync(new Uri("ws://127.0.0.1:" + port), CancellationToken.None).Wait();
            Assert.Equal(new byte[] { 0 }, Receive(ws));
            Send(ws, Beta(Constant.Login, App(child)));
            Assert.Equal(new byte[] { 1 }, Receive(ws));
            return ws;
        }

        private static Process Sleeper()
        {
            return Process.Start(new ProcessStartInfo("sleep", "30") { UseShellExecute = false });
        }

        /// <summary>Checks a sleeping child process in (and out when asked), drops the connection and says whether the child was killed.</summary>
        private static bool KilledOnDrop(int port, bool checkOut)
        {
            DaemonServer server = new DaemonServer();
            server.Open("127.0.0.1", port);
            Process child = Sleeper();
            try
            {
                ClientWebSocket ws = CheckIn(port, child);
                if (checkOut)
                {
                    Send(ws, Beta(Constant.Logout, App(child)));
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
        public void FailedRelaunchLeavesNoEntry()
        {
            // The dropped app's relaunch fails: its path is rewritten under a player folder that is still unknown.
            DaemonServer server = new DaemonServer();
            server.Open("127.0.0.1", 18873);
            Process first = Sleeper(), second = Sleeper();
            try
            {
                CheckIn(18873, first).Abort();
                Assert.True(first.WaitForExit(3000));
                ClientWebSocket ws = CheckIn(18873, second);
                Assert.False(second.WaitForExit(500));
                Send(ws, Beta(Constant.Logout, App(second)));
                Thread.Sleep(300);
                ws.Abort();
            }
            finally
            {
                if (!first.HasExited) first.Kill();
                if (!second.HasExited) second.Kill();
                server.Close();
            }
        }

        [Fact]
        public void RestartAllLaunchesOnlyACheckedInPath()
        {
            // Here a launch fails in the Windows session API, which the server reports on standard error.
            string checkedIn = typeof(DaemonServerTests).Assembly.Location, other = typeof(DaemonServer).Assembly.Location;
            TextWriter error = Console.Error;
            StringWriter reported = new StringWriter();
            Console.SetError(TextWriter.Synchronized(reported));
            DaemonServer server = new DaemonServer();
            server.Open("127.0.0.1", 18874);
            try
            {
                ClientWebSocket ws = new ClientWebSocket();
                ws.ConnectAsync(new Uri("ws://127.0.0.1:18874"), CancellationToken.None).Wait();
                Receive(ws);
                string player = "{\"pid\":0,\"name\":\"VPlayer.exe\",\"path\":\"" + checkedIn + "\",\"arguments\":\"\"}";
                Send(ws, Beta(Constant.Login, player));
                Assert.Equal(new byte[] { 1 }, Receive(ws));
                Send(ws, Beta(Constant.RESTARTALLAPPS, player.Replace(checkedIn, other)));
                Send(ws, Beta(Constant.RESTARTALLAPPS, player));
                for (int i = 0; i < 50 && !reported.ToString().Contains("WatchDog.Openlocalexe"); i++) Thread.Sleep(100);
                Send(ws, Beta(Constant.Logout, player));
                Thread.Sleep(300);
                ws.Abort();
                string[] launches = reported.ToString().Split(new[] { "WatchDog.Openlocalexe" }, StringSplitOptions.None);
                Assert.Equal(2, launches.Length);
            }
            finally
            {
                server.Close();
                Console.SetError(error);
            }
        }

        [Fact]
        public void TwoThreadsWriteTheLogAtOnce()
        {
            // The timer and the server's session threads log at the same moment; neither write may throw.
            var write = typeof(DaemonServer).Assembly.GetType("DaemonService.Logger").GetMethod("Write");
            Exception thrown = null;
            Barrier start = new Barrier(2);
            ThreadStart writer = () =>
            {
                start.SignalAndWait();
                for (int i = 0; i < 200 && thrown == null; i++)
                {
                    try { write.Invoke(null, new object[] { "DaemonServerTests", "TwoThreadsWriteTheLogAtOnce", i.ToString() }); }
                    catch (Exception e) { thrown = e.InnerException ?? e; }
                }
            };
            Thread timer = new Thread(writer), session = new Thread(writer);
            timer.Start();
            session.Start();
            timer.Join();
            session.Join();
            Assert.Null(thrown);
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
