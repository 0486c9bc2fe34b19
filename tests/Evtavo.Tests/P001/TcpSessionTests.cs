/*
 * Tests a terminal's TCP session over loopback. The constructor starts a listener on a free port
 * and has SessionManager connect to it as "SN1" without TLS. It takes the accepted socket as the
 * fake terminal's stream and waits for DidConnected, and Dispose closes that session. Frame and
 * Sum build the 24-byte header by hand, and ReadPacket with ReadExactly reads one back, so each
 * test can check what the session sends and answer it with packets that the session must parse.
 * UdpSessionTests reuses Frame and Sum.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Evtavo.Public.Net.Tcp;
using Xunit;

namespace Evtavo.Tests.P001
{
    /// <summary>
    /// A terminal's TCP session on loopback: SessionManager → NetworkSession → TcpSession, against a
    /// socket that speaks the 24-byte header by hand.
    /// </summary>
    public class TcpSessionTests : IDisposable
    {
        private const short RQ = 0x5251, PO = 0x504F, RP = 0x5250;
        private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        private readonly SessionManager manager = new SessionManager();
        private readonly ManualResetEventSlim connected = new ManualResetEventSlim();
        private readonly ManualResetEventSlim disconnected = new ManualResetEventSlim();
        private Stream terminal;

        public TcpSessionTests()
        {
            listener.Start();
            manager.DidConnected = (sn, info) => connected.Set();
            manager.DidDisconnected = (sn, info) => disconnected.Set();
            // The last argument false makes a plain connection; the TLS test passes true to the
            // same listener.
            manager.ConnectAsync("SN1", new ConnectionInfo("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port), false);
            // This blocks until the manager's connect reaches the listener, so the stream is the
            // session's peer.
            terminal = listener.AcceptTcpClient().GetStream();
            // A session that never sends makes Read fail after 20 s instead of hanging the test
            // run.
            terminal.ReadTimeout = 20000;
            // The tests may send only after DidConnected, which shows the session is registered.
            Assert.True(connected.Wait(5000));
        }

        public void Dispose()
        {
            // The session is closed before the listener, so its socket is not left connected to a
            // stopped endpoint.
            manager.Close("SN1");
            listener.Stop();
        }

        /// <summary>
        /// Layout: flag at 0, sequence at 4, type at 8, what at 10, arg at 12 and body length at
        /// 16. Bytes 20-21 stay zero here, and the checksum of bytes 0-21 goes at 22.
        /// </summary>
        internal static byte[] Frame(int sequence, short type, short what, int arg, byte[] body)
        {
            var frame = new byte[24 + body.Length];
            BitConverter.GetBytes(0x4E4F5641).CopyTo(frame, 0);
            BitConverter.GetBytes(sequence).CopyTo(frame, 4);
            BitConverter.GetBytes(type).CopyTo(frame, 8);
            BitConverter.GetBytes(what).CopyTo(frame, 10);
            BitConverter.GetBytes(arg).CopyTo(frame, 12);
            BitConverter.GetBytes(body.Length).CopyTo(frame, 16);
            // This runs after every header field is written, because the checksum covers them.
            // Twenty-two bytes add up to at most 5610, so the cast to short cannot wrap for a
            // header.
            BitConverter.GetBytes(Sum(frame, 0, 22)).CopyTo(frame, 22);
            body.CopyTo(frame, 24);
            return frame;
        }

        internal static short Sum(byte[] buffer, int offset, int count)
        {
            int sum = 0;
            for (int i = offset; i < offset + count; i++) sum += buffer[i];
            return (short)sum;
        }

        /// <summary>
        /// Reads one packet, checking the flag and header checksum: (header, body).
        /// </summary>
        private Tuple<byte[], byte[]> ReadPacket()
        {
            var header = ReadExactly(24);
            Assert.Equal(0x4E4F5641, BitConverter.ToInt32(header, 0));
            Assert.Equal(Sum(header, 0, 22), BitConverter.ToInt16(header, 22));
            // The body length at offset 16 tells how many more bytes belong to this packet.
            return Tuple.Create(header, ReadExactly(BitConverter.ToInt32(header, 16)));
        }

        private byte[] ReadExactly(int count)
        {
            var buffer = new byte[count];
            for (int done = 0; done < count;)
            {
                int read = terminal.Read(buffer, done, count - done);
                // Read returns 0 once the session has closed its end; without the throw the loop
                // would spin forever.
                if (read == 0) throw new EndOfStreamException();
                done += read;
            }
            return buffer;
        }

        private Tuple<byte[], byte[]> ReadPacketSkippingHeartBeats()
        {
            var packet = ReadPacket();
            while (BitConverter.ToInt16(packet.Item1, 8) == PO && BitConverter.ToInt16(packet.Item1, 10) == 3) packet = ReadPacket();
            return packet;
        }

        [Fact]
        public void RequestGetsItsReplyAndErrorsGoToTheErrorCallback()
        {
            string reply = null, error = null;
            int code = -1;
            var done = new CountdownEvent(2);
            var queue = manager.GetRequestQueue("SN1");
            // What 30, action 9, type 3 and arg 7 must pack into the header arg as 9 + 768 +
            // 458752 = 459529.
            queue.Add(new StringRequest(30, 9, 3, 7, "{\"a\":1}", (text, arg) => { reply = text; code = arg; done.Signal(); }, null));
            // A null body must go out as an empty one, as checked below; only the error callback
            // is given.
            queue.Add(new StringRequest(31, 5, 1, 0, null, null, (text, arg) => { error = text; done.Signal(); }));

            // Requests go out on pool threads, so in either order.
            var first = ReadPacketSkippingHeartBeats();
            var second = ReadPacketSkippingHeartBeats();
            // The packets are ordered by their what, so "first" is always request 30.
            if (BitConverter.ToInt16(first.Item1, 10) != 30) { var t = first; first = second; second = t; }
            Assert.Equal(RQ, BitConverter.ToInt16(first.Item1, 8));
            Assert.Equal(30, BitConverter.ToInt16(first.Item1, 10));
            // Request arg: action bits 0-7, type bits 8-15, arg bits 16-31.
            Assert.Equal(9 | 3 << 8 | 7 << 16, BitConverter.ToInt32(first.Item1, 12));
            Assert.Equal("{\"a\":1}", Encoding.UTF8.GetString(first.Item2));
            Assert.Equal(0, second.Item2.Length);

            // Replies out of order: arg is type bits 24-31 (0 ok, 2 error), action 16-23, code 0-15.
            var seqSecond = BitConverter.ToInt32(second.Item1, 4);
            // The reply arg 2<<24 | 5<<16 | 1 = 33882113 marks an error. It is sent first and
            // carries the second request's sequence, so the session must match replies by sequence
            // and not by order. 27 bytes is the header plus "bad".
            terminal.Write(Frame(seqSecond, RP, 31, 2 << 24 | 5 << 16 | 1, Encoding.UTF8.GetBytes("bad")), 0, 27);
            // Type 0 with code 42 in the low bits goes to the success callback as arg 42; 26 bytes
            // is the header plus "ok".
            terminal.Write(Frame(BitConverter.ToInt32(first.Item1, 4), RP, 30, 9 << 16 | 42, Encoding.UTF8.GetBytes("ok")), 0, 26);

            // The countdown starts at 2, so this passes only after both callbacks have run.
            Assert.True(done.Wait(5000));
            Assert.Equal("ok", reply);
            Assert.Equal(42, code);
            Assert.Equal("bad", error);
        }

        [Fact]
        public void DevicePostReachesTheChannelOfItsWhat()
        {
            string text = null;
            int arg = -1;
            var posted = new ManualResetEventSlim();
            // The channel for what 64 receives every post whose what is 64.
            manager.GetPostQueue("SN1").CreateChannel(64).Bind(new StringPost((what, a, t) => { arg = a; text = t; posted.Set(); }));

            // A post for a what nobody listens to is dropped; a bad checksum drops the header.
            terminal.Write(Frame(5, PO, 65, 0, new byte[0]), 0, 24);
            var broken = Frame(6, PO, 64, 0, new byte[0]);
            // Changing one checksum byte leaves the flag intact but makes the header checksum
            // fail.
            broken[22]++;
            terminal.Write(broken, 0, 24);
            // This packet arrives after the two bad ones, so reaching the callback shows the
            // session still reads frames after dropping them; 29 bytes is the header plus "state".
            terminal.Write(Frame(7, PO, 64, 3, Encoding.UTF8.GetBytes("state")), 0, 29);

            Assert.True(posted.Wait(5000));
            Assert.Equal("state", text);
            Assert.Equal(3, arg);
        }

        /// <summary>
        /// A private (TLS) connection to a terminal that closes during the handshake is reported
        /// through DidError and leaves no session behind.
        /// </summary>
        [Fact]
        public void FailedTlsHandshakeReachesTheErrorCallback()
        {
            var failed = new ManualResetEventSlim();
            manager.DidError = (sn, info, detail) => failed.Set();
            manager.ConnectAsync("SN3", new ConnectionInfo("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port), true);
            // The connection is closed right after it is accepted, so the TLS handshake cannot
            // finish.
            listener.AcceptTcpClient().Close();
            Assert.True(failed.Wait(5000));
            // The failed session must not stay registered under its serial number.
            Assert.False(manager.IsSessionAlive("SN3"));
        }
    }
}
