using System;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using Evtavo.Platform.DHCPServerControl;
using Xunit;

namespace Evtavo.Tests.P014
{
    // The server run for a gateway-less adapter answers a directly cabled terminal. Bound to
    // 127.0.0.1 (ports 67/68 are fixed, so this runs as root); the test's packets carry ciaddr
    // 127.0.0.1, so RFC 2131 sends the answers back to the loopback, not to a broadcast.
    public class DhcpServerTests
    {
        static byte[] Packet(byte msgType, byte mac)
        {
            var p = new byte[244];
            p[0] = 1; p[1] = 1; p[2] = 6;           // BOOTREQUEST, Ethernet, hlen 6
            p[4] = 0x12; p[5] = 0x34; p[7] = mac;   // xid
            p[12] = 127; p[15] = 1;                 // ciaddr 127.0.0.1
            p[28] = 0x02; p[33] = mac;              // chaddr
            new byte[] { 99, 130, 83, 99, 53, 1, msgType, 255 }.CopyTo(p, 236);
            return p;
        }

        static (IPAddress yiaddr, byte type) Ask(UdpClient client, byte msgType, byte mac, IPAddress server = null)
        {
            client.Send(Packet(msgType, mac), 244, new IPEndPoint(server ?? IPAddress.Loopback, 67));
            IPEndPoint from = null;
            var r = client.Receive(ref from);
            Assert.Equal(2, r[0]);
            Assert.Equal(mac, r[7]);
            int i = Enumerable.Range(240, r.Length - 242).First(k => r[k] == 53 && r[k + 1] == 1);
            return (new IPAddress(r.Skip(16).Take(4).ToArray()), r[i + 2]);
        }

        [Fact]
        public void DiscoverGetsOfferAndRequestGetsAckFromTheAdapterRange()
        {
            var server = new DHCPServerManagerT
            {
                m_Ip = IPAddress.Loopback,
                m_networkInterface = NetworkInterface.GetAllNetworkInterfaces().First(n => n.NetworkInterfaceType == NetworkInterfaceType.Loopback),
            };
            server.Start();
            try
            {
                using (var client = new UdpClient(new IPEndPoint(IPAddress.Loopback, 68)) { Client = { ReceiveTimeout = 5000 } })
                {
                    Assert.Equal((IPAddress.Parse("127.0.0.2"), (byte)2), Ask(client, 1, 0xA1));
                    Assert.Equal((IPAddress.Parse("127.0.0.2"), (byte)5), Ask(client, 3, 0xA1));
                    // A second terminal gets the lowest address still free.
                    Assert.Equal((IPAddress.Parse("127.0.0.3"), (byte)2), Ask(client, 1, 0xB2));
                }
            }
            finally
            {
                server.Stop();
            }
        }

        // The third terminal on the adapter 127.0.0.3 gets .5, not the adapter's own .3.
        [Fact]
        public void TerminalsAreNotOfferedTheAdapterAddress()
        {
            var host = IPAddress.Parse("127.0.0.3");
            var server = new DHCPServerManagerT
            {
                m_Ip = host,
                m_networkInterface = NetworkInterface.GetAllNetworkInterfaces().First(n => n.NetworkInterfaceType == NetworkInterfaceType.Loopback),
            };
            server.Start();
            try
            {
                using (var client = new UdpClient(new IPEndPoint(IPAddress.Loopback, 68)) { Client = { ReceiveTimeout = 5000 } })
                {
                    Assert.Equal(IPAddress.Parse("127.0.0.4"), Ask(client, 1, 0xD1, host).yiaddr);
                    Assert.Equal(IPAddress.Parse("127.0.0.2"), Ask(client, 1, 0xD2, host).yiaddr);
                    Assert.Equal(IPAddress.Parse("127.0.0.5"), Ask(client, 1, 0xD3, host).yiaddr);
                }
            }
            finally
            {
                server.Stop();
            }
        }

        // The DHCP window turns the server off and on again: the second Start runs a server again.
        [Fact]
        public void StartAfterStopAnswersAgain()
        {
            Assert.Equal(1, DHCPServerManager.Start(IPAddress.Loopback));
            DHCPServerManager.Stop();
            Assert.Equal(1, DHCPServerManager.Start(IPAddress.Loopback));
            try
            {
                using (var client = new UdpClient(new IPEndPoint(IPAddress.Loopback, 68)) { Client = { ReceiveTimeout = 5000 } })
                    Assert.Equal(2, Ask(client, 1, 0xC3).type);
            }
            finally
            {
                DHCPServerManager.Stop();
            }
        }
    }
}
