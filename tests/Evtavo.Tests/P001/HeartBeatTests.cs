/*
 * Drives a SessionManager against a bare loopback listener that stands in for a terminal, one that
 * reads but never writes back. The test checks the heartbeat header and the disconnect that
 * follows the timeout.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Evtavo.Public.Net.Tcp;
using Xunit;

namespace Evtavo.Tests.P001
{
    public class HeartBeatTests
    {
        /// <summary>
        /// The session posts a heartbeat (seq 0, what 3) every 5 s; a terminal that never posts one
        /// back has the session closed after three overdue checks (about 20-30 s).
        /// </summary>
        [Fact]
        public void SessionWithoutHeartBeatsFromTheTerminalIsClosed()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var manager = new SessionManager();
            var disconnected = new ManualResetEventSlim();
            manager.DidDisconnected = (sn, info) => disconnected.Set();
            manager.ConnectAsync("SN2", new ConnectionInfo("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port), false);
            var terminal = listener.AcceptTcpClient().GetStream();
            terminal.ReadTimeout = 10000;

            var header = new byte[24];
            // Read can return fewer bytes than asked, so the loop adds up reads until the whole
            // 24-byte header has arrived; ReadTimeout makes a missing header throw after 10 s.
            for (int done = 0; done < 24; done += terminal.Read(header, done, 24 - done)) { }
            Assert.Equal(0, BitConverter.ToInt32(header, 4));
            Assert.Equal(0x504F, BitConverter.ToInt16(header, 8));
            Assert.Equal(3, BitConverter.ToInt16(header, 10));
            Assert.True(manager.IsSessionAlive("SN2"));

            // 40 s leaves room beyond the 20-30 s closing window for the DidDisconnected callback
            // to fire.
            Assert.True(disconnected.Wait(40000));
            Assert.False(manager.IsSessionAlive("SN2"));
            listener.Stop();
        }
    }
}
