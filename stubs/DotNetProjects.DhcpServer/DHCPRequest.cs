// Stand-in for DotNetProjects.DhcpServer (not served): one client message (RFC 2131 format) and its reply.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;

namespace DotNetProjects.DhcpServer
{
    /// <summary>A BOOTREQUEST as received: fixed header of 236 bytes, magic cookie, then options.</summary>
    public class DHCPRequest
    {
        private static readonly byte[] MagicCookie = { 99, 130, 83, 99 };
        private readonly byte[] header = new byte[236];
        private readonly Dictionary<DHCPOption, byte[]> options = new Dictionary<DHCPOption, byte[]>();
        private readonly DHCPServer server;

        private DHCPRequest(DHCPServer server)
        {
            this.server = server;
        }

        /// <summary>Null for anything but a well-formed BOOTREQUEST (op 1) with the magic cookie.</summary>
        internal static DHCPRequest Parse(byte[] data, int length, DHCPServer server)
        {
            if (length < 240 || data[0] != 1 || !data.Skip(236).Take(4).SequenceEqual(MagicCookie))
                return null;
            var request = new DHCPRequest(server);
            Array.Copy(data, request.header, 236);
            for (int i = 240; i < length;)
            {
                var code = (DHCPOption)data[i++];
                if (code == DHCPOption.Pad) continue;
                if (code == DHCPOption.End || i >= length) break;
                int len = data[i++];
                if (i + len > length) return null;
                var value = new byte[len];
                Array.Copy(data, i, value, 0, len);
                request.options[code] = value;
                i += len;
            }
            return request;
        }

        public DHCPMsgType GetMsgType()
        {
            return options.TryGetValue(DHCPOption.DHCPMessageTYPE, out var v) && v.Length == 1 ? (DHCPMsgType)v[0] : 0;
        }

        public Dictionary<DHCPOption, byte[]> GetAllOptions()
        {
            return options;
        }

        /// <summary>Option 55, or null when the client sent none.</summary>
        public DHCPOption[] GetRequestedOptionsList()
        {
            return options.TryGetValue(DHCPOption.ParameterList, out var v) ? v.Select(b => (DHCPOption)b).ToArray() : null;
        }

        /// <summary>The client hardware address, hlen bytes long.</summary>
        public byte[] GetChaddr()
        {
            var chaddr = new byte[Math.Min((int)header[2], 16)];
            Array.Copy(header, 28, chaddr, 0, chaddr.Length);
            return chaddr;
        }

        /// <summary>
        /// Sends a BOOTREPLY offering or acknowledging ip. As RFC 2131 4.1 says: to the relay (giaddr, port 67)
        /// if there is one, else to ciaddr when the client has an address, else to BroadcastAddress (port 68).
        /// </summary>
        public void SendDHCPReply(DHCPMsgType msgType, IPAddress ip, DHCPReplyOptions replyOptions)
        {
            var packet = new List<byte>(header);
            packet[0] = 2; // BOOTREPLY
            packet[3] = 0; // hops
            packet[8] = packet[9] = 0; // secs
            var yiaddr = ip.GetAddressBytes();
            for (int i = 0; i < 4; i++) packet[16 + i] = yiaddr[i];
            for (int i = 44; i < 236; i++) packet[i] = 0; // sname, file
            packet.AddRange(MagicCookie);
            AddOption(packet, DHCPOption.DHCPMessageTYPE, new[] { (byte)msgType });
            if (replyOptions != null)
            {
                AddOption(packet, DHCPOption.DHCPServerIdentifier, replyOptions.ServerIdentifier?.GetAddressBytes());
                var lease = BitConverter.GetBytes(replyOptions.IPAddressLeaseTime);
                if (BitConverter.IsLittleEndian) Array.Reverse(lease);
                AddOption(packet, DHCPOption.AddressTime, lease);
                AddOption(packet, DHCPOption.SubnetMask, replyOptions.SubnetMask?.GetAddressBytes());
                AddOption(packet, DHCPOption.Router, replyOptions.RouterIP?.GetAddressBytes());
                var dns = replyOptions.DomainNameServers?.Where(a => a.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                    .SelectMany(a => a.GetAddressBytes()).ToArray();
                AddOption(packet, DHCPOption.DomainNameServer, dns?.Length > 0 ? dns : null);
            }
            packet.Add((byte)DHCPOption.End);
            while (packet.Count < 300) packet.Add(0); // minimum BOOTP message

            var giaddr = new IPAddress(header.Skip(24).Take(4).ToArray());
            var ciaddr = new IPAddress(header.Skip(12).Take(4).ToArray());
            IPEndPoint to;
            if (!giaddr.Equals(IPAddress.Any))
                to = new IPEndPoint(giaddr, DHCPServer.ServerPort);
            else if (!ciaddr.Equals(IPAddress.Any))
                to = new IPEndPoint(ciaddr, DHCPServer.ClientPort);
            else
                to = new IPEndPoint(server.BroadcastAddress ?? IPAddress.Broadcast, DHCPServer.ClientPort);
            server.Send(packet.ToArray(), to);
        }

        private static void AddOption(List<byte> packet, DHCPOption code, byte[] value)
        {
            if (value == null) return;
            packet.Add((byte)code);
            packet.Add((byte)value.Length);
            packet.AddRange(value);
        }
    }
}
