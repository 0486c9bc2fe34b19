/*
 * Tests UDP search framing over loopback, with a UdpClient acting as the terminal. Searcher is a
 * UdpSession that turns whatever OnPacketReceived delivers into "sequence/type/what/arg/body" and
 * then sets Got. StartSearcher finds a free port by binding and releasing a probe socket, then
 * starts a Searcher there. Frames are built with TcpSessionTests.Frame, and FoundReply adds the
 * body checksum that UDP packets carry at bytes 20-21.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Evtavo.Public.Net.Udp;
using Xunit;

namespace Evtavo.Tests.P001
{
    public class UdpSessionTests
    {
        private class Searcher : UdpSession
        {
            public string Received;
            public readonly ManualResetEventSlim Got = new ManualResetEventSlim();

            public Searcher(int port) : base(port) { }

            protected override void OnPacketReceived(int sequence, short type, short what, int arg, byte[] buffer, int offset, int count, string hostName, int port)
            {
                // The type is a short, so it prints in decimal here (0x5250 appears as 21072).
                Received = sequence + "/" + type + "/" + what + "/" + arg + "/" + Encoding.UTF8.GetString(buffer, offset, count);
                Got.Set();
            }
        }

        private static Searcher StartSearcher(out int listenPort)
        {
            var probe = new UdpClient(0);
            listenPort = ((IPEndPoint)probe.Client.LocalEndPoint).Port;
            probe.Close();
            var searcher = new Searcher(listenPort);
            searcher.Start();
            return searcher;
        }

        // A terminal's framed search reply, "found", with both checksums.
        private static byte[] FoundReply()
        {
            var reply = TcpSessionTests.Frame(9, 0x5250, 1, 0, Encoding.UTF8.GetBytes("found"));
            // The body checksum covers the five bytes of "found" from offset 24.
            BitConverter.GetBytes(TcpSessionTests.Sum(reply, 24, 5)).CopyTo(reply, 20);
            // The header checksum is recomputed because it covers bytes 20-21, which the line
            // above just changed.
            BitConverter.GetBytes(TcpSessionTests.Sum(reply, 0, 22)).CopyTo(reply, 22);
            return reply;
        }

        /// <summary>
        /// A search packet sent to one address carries the header and both checksums; the terminal's
        /// framed reply reaches OnPacketReceived, and a reply with a wrong body checksum does not.
        /// </summary>
        [Fact]
        public void SearchPacketAndReplyAreFramed()
        {
            var terminal = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
            terminal.Client.ReceiveTimeout = 5000;
            var searcher = StartSearcher(out int listenPort);

            var body = Encoding.UTF8.GetBytes("{\"search\":1}");
            // BroadcastPacketToSingleIP is static, so it sends from every open search socket,
            // including those of other searchers.
            UdpSession.BroadcastPacketToSingleIP(((IPEndPoint)terminal.Client.LocalEndPoint).Port, 9, 0x5251, 1, 0, body, body.Length, "127.0.0.1");
            // The packet goes out from every open search socket (the static list); take the one from this searcher.
            IPEndPoint from = null;
            byte[] packet;
            // Datagrams are skipped until one arrives from this searcher's own port.
            do packet = terminal.Receive(ref from); while (from.Port != listenPort);
            Assert.Equal(24 + body.Length, packet.Length);
            Assert.Equal(0x4E4F5641, BitConverter.ToInt32(packet, 0));
            Assert.Equal(9, BitConverter.ToInt32(packet, 4));
            Assert.Equal(0x5251, BitConverter.ToInt16(packet, 8));
            Assert.Equal(1, BitConverter.ToInt16(packet, 10));
            Assert.Equal(body.Length, BitConverter.ToInt32(packet, 16));
            Assert.Equal(TcpSessionTests.Sum(packet, 24, body.Length), BitConverter.ToInt16(packet, 20));
            Assert.Equal(TcpSessionTests.Sum(packet, 0, 22), BitConverter.ToInt16(packet, 22));

            var reply = FoundReply();
            var wrong = (byte[])reply.Clone();
            // Only the body changes, so the header checksum still matches and only the body
            // checksum fails.
            wrong[24] = (byte)'F';
            terminal.Send(wrong, wrong.Length, from);
            // No delivery within 500 ms counts as the packet being dropped.
            Assert.False(searcher.Got.Wait(500));
            terminal.Send(reply, reply.Length, from);
            Assert.True(searcher.Got.Wait(5000));
            Assert.Equal("9/" + 0x5250 + "/1/0/found", searcher.Received);
            terminal.Close();
        }

        /// <summary>
        /// After the searcher sends a search packet and a stray short datagram arrives, a terminal's
        /// reply still reaches OnPacketReceived.
        /// </summary>
        [Fact]
        public void SearcherKeepsListeningAfterASendAndAShortDatagram()
        {
            var terminal = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
            terminal.Client.ReceiveTimeout = 5000;
            var searcher = StartSearcher(out int listenPort);

            var body = Encoding.UTF8.GetBytes("{\"search\":1}");
            // The instance SendPacket sends from this searcher's own socket to the terminal's
            // port.
            searcher.SendPacket(9, 0x5251, 1, 0, body, body.Length, "127.0.0.1", ((IPEndPoint)terminal.Client.LocalEndPoint).Port);
            IPEndPoint from = null;
            terminal.Receive(ref from);
            // These three bytes are shorter than a header, so no packet can be parsed from them.
            terminal.Send(new byte[3], 3, from);
            var reply = FoundReply();
            terminal.Send(reply, reply.Length, from);
            // The reply is delivered after the send and the short datagram, which shows the
            // searcher still receives.
            Assert.True(searcher.Got.Wait(5000));
            terminal.Close();
        }
    }
}
