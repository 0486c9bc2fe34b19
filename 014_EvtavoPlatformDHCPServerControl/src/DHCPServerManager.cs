/*
 * Runs a single DHCP server process-wide from static state, bound to the IPv4 address of the first
 * Ethernet adapter that is up. It hands out addresses in that address's segment (its first three
 * octets), keyed by the client hardware address. Start calls StartServer, which builds the server,
 * subscribes Request to incoming packets and records it in dhcpServers so the same address is not
 * served twice. Request reads the host's address again for each packet, picks or keeps the
 * client's lease, copies mask and DNS settings from the adapter, and answers DISCOVER with OFFER
 * and REQUEST with ACK. Stop disposes the most recent server and drops its map entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using DotNetProjects.DhcpServer;

namespace Evtavo.Platform.DHCPServerControl
{
    public static class DHCPServerManager
    {
        #region Private

        /// <summary>
        /// Maps the ByteArrayToString form of a client hardware address to that client's address.
        /// Entries are only added or replaced and survive Stop, so a client that returns gets its
        /// earlier address.
        /// </summary>
        static Dictionary<string, IPAddress> leases = new Dictionary<string, IPAddress>();
        /// <summary>
        /// The server built by the latest successful StartServer call. Stop disposes only this one,
        /// not other entries in dhcpServers.
        /// </summary>
        static DHCPServer server;
        /// <summary>
        /// Overwritten on every StartServer call, including calls that return -2 or return early
        /// because the address is already served.
        /// </summary>
        static IPAddress Ip;
        /// <summary>
        /// This machine's host name, set just before the server starts. Request compares it with
        /// the client's host name option.
        /// </summary>
        static string HostName;
        /// <summary>
        /// Servers keyed by the address they are bound to. StartServer checks this map so a second
        /// call for the same address does not open another server.
        /// </summary>
        static Dictionary<IPAddress, DHCPServer> dhcpServers = new Dictionary<IPAddress, DHCPServer>();
        static IPAddress gateway = null;
        #endregion
        #region Public Methods
        /// <summary>
        /// Returns 1 when a server runs for the address, whether new or already registered. Returns
        /// -2 when no Ethernet adapter is up or no IPv4 address is found, and -1 on any other
        /// exception. On a SocketException it stops the current server and retries once; a second
        /// failure in the retry escapes to the caller, because the catch blocks do not cover each
        /// other.
        /// </summary>
        public static int Start(IPAddress inputIp = null)
        {
            try
            {
                return StartServer(inputIp);
            }
            catch (System.Net.Sockets.SocketException ex)
            {
                Stop();
                return StartServer(inputIp);
            }
            catch (Exception ex)
            {
                return -1;
            }
        }

        static int StartServer(IPAddress inputIp = null)
        {
            // Takes the first up Ethernet adapter in enumeration order; replies are sent out
            // through it.
            var selectItem = NetworkInterface.GetAllNetworkInterfaces().
                 FirstOrDefault(x => x.NetworkInterfaceType == NetworkInterfaceType.Ethernet && x.OperationalStatus == OperationalStatus.Up);
            if (inputIp != null)
            {
                Ip = inputIp;
            }
            else
            {
                Ip = GetIp();
            }
            if (selectItem == null || Ip == null)
                return -2;
            // Returns success without building a server, and leaves the server field pointing at
            // the previous one.
            if (dhcpServers.ContainsKey(Ip))
                return 1;
            server = new DHCPServer(Ip);
            // Request runs once for each received DHCP packet.
            server.OnDataReceived += new DHCPServer.DHCPDataReceivedEventHandler(Request);
            server.BroadcastAddress = IPAddress.Broadcast;
            server.SendDhcpAnswerNetworkInterface = selectItem;
            HostName = Dns.GetHostName();
            server.Start();
            // Registered only after Start succeeds. If Start throws, the map stays clear and a
            // later retry is not blocked.
            dhcpServers.Add(Ip, server);
            return 1;
        }

        public static bool Stop()
        {
            try
            {
                server?.Dispose();       // Stop the server 关闭dhcp监听
                // The keys are copied with ToList first, because removing from a Dictionary while
                // enumerating it throws.
                foreach (var k in dhcpServers.Where(x => x.Value == server).Select(x => x.Key).ToList()) dhcpServers.Remove(k);
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }
        #endregion


        #region Private Methods
        /// <summary>
        /// Any exception in this handler, such as no free address or no usable adapter, is
        /// swallowed and the packet gets no reply.
        /// </summary>
        private static void Request(DHCPRequest dhcpRequest)
        {
            try
            {
                DHCPMsgType type = dhcpRequest.GetMsgType();
                var chaddr = ByteArrayToString(dhcpRequest.GetChaddr());
                // Re-read for each packet, so leases follow the adapter's current address rather
                // than the address the server was bound to.
                string currentIp = GetIp()?.ToString();
                var ipArr = currentIp?.Split('.');
                // Fallback octets used when the host has no IPv4 address.
                byte newIpFirstPlace = 1, newIpSecondPlace = 1, newIpThirdPlace = 1, newIpLastPlace = 250;
                if (ipArr != null && ipArr.Length == 4)
                {
                    newIpFirstPlace = Convert.ToByte(ipArr[0]);
                    newIpSecondPlace = Convert.ToByte(ipArr[1]);
                    newIpThirdPlace = Convert.ToByte(ipArr[2]);
                    newIpLastPlace = (byte)(Convert.ToByte(ipArr[3]) + 1);
                    gateway = new IPAddress(new byte[] { newIpFirstPlace, newIpSecondPlace, newIpThirdPlace, 1 });
                }
                if (!leases.TryGetValue(chaddr, out IPAddress sip))
                {
                    // Collects the last octets of every existing lease in the host's current
                    // segment.
                    var sameSgArr = new List<byte>();
                    foreach (var kv in leases)
                    {
                        var ipArr1 = kv.Value.ToString().Split('.');
                        if (Convert.ToByte(ipArr1[0]) == newIpFirstPlace
                            && Convert.ToByte(ipArr1[1]) == newIpSecondPlace
                            && Convert.ToByte(ipArr1[2]) == newIpThirdPlace
                            )
                        {
                            sameSgArr.Add(Convert.ToByte(ipArr1[3]));
                        }
                    }
                    // With other leases in the segment, the lowest free value from 2 to 254 other
                    // than the host's own is used, e.g. leased .2 and .3 give .4. Once all are
                    // taken, Min throws and the request is dropped.
                    if (sameSgArr?.Count > 0)
                    {
                        var dd = new List<byte>();
                        for (byte ii = 2; ii < 255; ii++)
                        {
                            dd.Add(ii);
                        }
                        newIpLastPlace = dd.Except(sameSgArr).Where(x => x != (byte)(newIpLastPlace - 1)).Min();
                    }
                    sip = new IPAddress(new byte[] { newIpFirstPlace, newIpSecondPlace, newIpThirdPlace, newIpLastPlace });
                    // The new client's address is recorded before any reply, so the later REQUEST
                    // finds the same address that the OFFER carried.
                    leases.Add(chaddr, sip);
                }
                else
                {
                    // Known client: the stored address is kept while it is still in the host's
                    // segment. Otherwise a new one is picked the same way as for a new client.
                    var sipArr = sip.ToString()?.Split('.');
                    byte tIpFirstPlace = 1, tIpSecondPlace = 1, tIpThirdPlace = 1;
                    if (sipArr != null && sipArr.Length == 4)
                    {
                        tIpFirstPlace = Convert.ToByte(sipArr[0]);
                        tIpSecondPlace = Convert.ToByte(sipArr[1]);
                        tIpThirdPlace = Convert.ToByte(sipArr[2]);
                        //如果当前ip与已分配的mac网端不相同
                        if (newIpFirstPlace != tIpFirstPlace || newIpSecondPlace != tIpSecondPlace || newIpThirdPlace != tIpThirdPlace)
                        {
                            // The client's own old lease lies in another segment, so it is not
                            // counted here.
                            var sameSgArr1 = new List<byte>();
                            foreach (var kv in leases)
                            {
                                var ipArr2 = kv.Value.ToString().Split('.');
                                if (Convert.ToByte(ipArr2[0]) == newIpFirstPlace
                                    && Convert.ToByte(ipArr2[1]) == newIpSecondPlace
                                    && Convert.ToByte(ipArr2[2]) == newIpThirdPlace
                                    )
                                {
                                    sameSgArr1.Add(Convert.ToByte(ipArr2[3]));
                                }
                            }
                            if (sameSgArr1?.Count > 0)
                            {

                                var dd = new List<byte>();
                                for (byte ii = 2; ii < 255; ii++)
                                {
                                    dd.Add(ii);
                                }
                                newIpLastPlace = dd.Except(sameSgArr1).Where(x => x != (byte)(newIpLastPlace - 1)).Min();
                            }
                            sip = new IPAddress(new byte[] { newIpFirstPlace, newIpSecondPlace, newIpThirdPlace, newIpLastPlace });
                            // Remove always succeeds here because TryGetValue found the key;
                            // together with Add it replaces the stored address.
                            if (leases.Remove(chaddr))
                            {
                                leases.Add(chaddr, sip);
                            }
                        }
                    }
                }

                // Reads the host name from the text between the first '(' and ')' of the
                // ByteArrayToString output. For example, the bytes of "PC1" give "504331 (PC1)"
                // and then "PC1". Non-printable bytes appear as spaces, and a ')' inside the name
                // cuts it short.
                var opKdv = dhcpRequest.GetAllOptions();
                string newHostName = null;
                foreach (var obj in opKdv.Keys)
                {
                    if (obj == DHCPOption.HostName)
                    {
                        var strVal = ByteArrayToString(opKdv[obj]);
                        if (strVal.Contains("("))
                        {
                            newHostName = strVal.Substring(strVal.IndexOf('(') + 1, strVal.IndexOf(')') - strVal.IndexOf('(') - 1);
                        }
                    }
                }
                DHCPOption[] requestedOptions = dhcpRequest.GetRequestedOptionsList();
                if (requestedOptions != null)
                {
                    foreach (var opt in requestedOptions)
                    {
                        var v = opt;
                    }
                }

                // Comes from the same first up Ethernet adapter with IPv4 that GetIp uses. When
                // there is none, the null result makes the next line throw, and no reply is sent.
                var ipProperties = GetIPInterfaceProperties();
                var opts = new DHCPReplyOptions();
                // Mask of the adapter's first IPv4 address, or null if it has none.
                opts.SubnetMask = ipProperties.UnicastAddresses
                    .FirstOrDefault(x => x.Address.AddressFamily == AddressFamily.InterNetwork)?
                    .IPv4Mask; //DHCP服务器子网掩码
                IPAddress server_ip = IPAddress.Parse(currentIp);//DHCP服务器地址
                opts.ServerIdentifier = server_ip;
                // The router option is the server's own address, so clients route through this
                // host.
                opts.RouterIP = server_ip;//DHCP服务器地址
                // DHCP lease times are in seconds, so 216000 gives 60 hours.
                opts.IPAddressLeaseTime = 216000;
                opts.DomainNameServers = ipProperties.DnsAddresses.ToArray();
                // A client reporting this machine's own host name is answered with the server's
                // own address instead of a leased one.
                if (!string.IsNullOrWhiteSpace(HostName) && !string.IsNullOrWhiteSpace(newHostName) && HostName == newHostName)
                {
                    if (type == DHCPMsgType.DHCPDISCOVER)
                    {
                        dhcpRequest.SendDHCPReply(DHCPMsgType.DHCPOFFER, server_ip, opts);
                    }
                    if (type == DHCPMsgType.DHCPREQUEST)
                    {
                        dhcpRequest.SendDHCPReply(DHCPMsgType.DHCPACK, server_ip, opts);
                    }
                }
                else
                {
                    // Message types other than DISCOVER and REQUEST, such as RELEASE, get no
                    // answer, and their lease stays in the map.
                    if (type == DHCPMsgType.DHCPDISCOVER)
                    {
                        dhcpRequest.SendDHCPReply(DHCPMsgType.DHCPOFFER, sip, opts);
                    }
                    if (type == DHCPMsgType.DHCPREQUEST)
                    {
                        dhcpRequest.SendDHCPReply(DHCPMsgType.DHCPACK, sip, opts);
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Convert bytearray to a string
        /// </summary>
        /// <param name="ar"></param>
        /// <returns></returns>
        private static string ByteArrayToString(byte[] ar)
        {
            // Produces uppercase two-digit hex, then a space and the printable ASCII in
            // parentheses. For example, {0x41, 0x0A} gives "410A (A )". The hex part never
            // contains '(', so the first '(' always starts the text part.
            StringBuilder rs = new StringBuilder();
            foreach (byte b in ar) rs.Append(b.ToString("X2"));
            rs.Append(" (");
            foreach (byte b in ar)
                if (b >= 32 && b < 127) rs.Append(Encoding.ASCII.GetString(new byte[] { b }));
                else rs.Append(" ");
            rs.Append(")");
            return rs.ToString();
        }

        /// <summary>
        /// 获取IPInterfaceProperties
        /// </summary>
        /// <returns></returns>
        private static IPInterfaceProperties GetIPInterfaceProperties()
        {
            // Returns the settings of the first up Ethernet adapter that has an IPv4 address,
            // skipping adapters with only IPv6. Returns null if none qualifies.
            NetworkInterface[] networkInterfaces = NetworkInterface.GetAllNetworkInterfaces();
            foreach (NetworkInterface ni in networkInterfaces)
            {
                if (ni.NetworkInterfaceType == NetworkInterfaceType.Ethernet && ni.OperationalStatus == OperationalStatus.Up)
                {
                    var ipInterfaceProperties = ni.GetIPProperties();
                    foreach (UnicastIPAddressInformation uipi in ipInterfaceProperties.UnicastAddresses)
                    {
                        if (uipi.Address.AddressFamily == AddressFamily.InterNetwork)
                        {
                            return ipInterfaceProperties;
                        }
                    }
                    foreach (UnicastIPAddressInformation uipi in ipInterfaceProperties.UnicastAddresses)
                    {
                        if (uipi.Address.AddressFamily == AddressFamily.InterNetwork)
                        {
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Walks adapters in the same order and with the same test as GetIPInterfaceProperties. The
        /// address returned here therefore belongs to the adapter whose mask and DNS servers
        /// Request sends.
        /// </summary>
        private static IPAddress GetIp()
        {
            NetworkInterface[] networkInterfaces = NetworkInterface.GetAllNetworkInterfaces();
            foreach (NetworkInterface ni in networkInterfaces)
            {
                if (ni.NetworkInterfaceType == NetworkInterfaceType.Ethernet && ni.OperationalStatus == OperationalStatus.Up)
                {
                    var ipInterfaceProperties = ni.GetIPProperties();
                    foreach (UnicastIPAddressInformation uipi in ipInterfaceProperties.UnicastAddresses)
                    {
                        if (uipi.Address.AddressFamily == AddressFamily.InterNetwork)
                        {
                            return uipi.Address;
                        }
                    }
                    foreach (UnicastIPAddressInformation uipi in ipInterfaceProperties.UnicastAddresses)
                    {
                        if (uipi.Address.AddressFamily == AddressFamily.InterNetwork)
                        {
                        }
                    }
                }
            }
            return null;
        }
        #endregion
    }
}
