/*
 * A per-instance DHCP server bound to one given adapter and address. The caller fills m_Ip and
 * m_networkInterface before calling Start. Request answers clients whose host name matches this
 * machine with the server address. Other DISCOVER and REQUEST packets get an address from
 * getNewIP, which keeps one lease per hardware address in the server's segment. After each ACK to
 * such a client, searchAction is invoked.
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
    public class DHCPServerManagerT
    {

        #region Private

        /// <summary>
        /// Lease map keyed by the ByteArrayToString form of the client hardware address. It lives
        /// as long as the instance, including across Stop and Start.
        /// </summary>
        Dictionary<string, IPAddress> m_leases = new Dictionary<string, IPAddress>();
        DHCPServer m_dhcpServer;
        /// <summary>
        /// Captured once when the instance is created.
        /// </summary>
        string HostName = Dns.GetHostName();
        /// <summary>
        /// Must be set before Start: the replies' mask and DNS servers are also read from this
        /// adapter on every request.
        /// </summary>
        public NetworkInterface m_networkInterface;
        /// <summary>
        /// Server address; it is also the segment and the excluded last octet used for leases.
        /// </summary>
        public IPAddress m_Ip; //当前ip
        public IPAddress m_gateway;
        /// <summary>
        /// Invoked after every ACK sent to a client whose host name does not match this machine.
        /// </summary>
        public Action searchAction;
        #endregion
        #region Public Methods
        /// <summary>
        /// Exceptions from binding propagate to the caller, and no retry is made here.
        /// </summary>
        public void Start()
        {
            m_dhcpServer = new DHCPServer(m_Ip);
            m_dhcpServer.OnDataReceived += new DHCPServer.DHCPDataReceivedEventHandler(Request);
            m_dhcpServer.BroadcastAddress = IPAddress.Broadcast;
            m_dhcpServer.SendDhcpAnswerNetworkInterface = m_networkInterface;
            m_dhcpServer.Start();
        }

        public void Stop()
        {
            m_dhcpServer?.Dispose();       // Stop the server 关闭dhcp监听
            // Clearing the field makes repeated Stop calls harmless and lets a later Start build a
            // new server.
            m_dhcpServer = null;
        }
        /// <summary>
        /// 获取mac对应的ip
        /// </summary>
        /// <param name="mac"></param>
        /// <returns></returns>
        private IPAddress getNewIP(string mac)
        {
            // Returns null when the address text does not split into four parts, e.g. an IPv6
            // address.
            string currentIp = m_Ip.ToString();
            var ipArr = currentIp?.Split('.');
            if (ipArr == null || ipArr.Length != 4)
            {
                return null;
            }
            //取得当前的ip使用的网段
            var newIpFirstPlace = Convert.ToByte(ipArr[0]);
            var newIpSecondPlace = Convert.ToByte(ipArr[1]);
            var newIpThirdPlace = Convert.ToByte(ipArr[2]);
            // Default for the first lease in a segment: the server's last octet plus one.
            var newIpLastPlace = (byte)(Convert.ToByte(ipArr[3]) + 1);
            if (!m_leases.TryGetValue(mac, out IPAddress sip))
            {
                //生成这个网段的ip
                sip = getNewIP(newIpFirstPlace, newIpSecondPlace, newIpThirdPlace, newIpLastPlace);
                m_leases.Add(mac, sip);
            }
            else
            {
                // A known client keeps its address unless the server's segment has changed since
                // it was assigned.
                ipArr = sip.ToString()?.Split('.');
                if (ipArr == null || ipArr.Length != 4)
                {
                    return null;
                }
                var tIpFirstPlace = Convert.ToByte(ipArr[0]);
                var tIpSecondPlace = Convert.ToByte(ipArr[1]);
                var tIpThirdPlace = Convert.ToByte(ipArr[2]);
                //如果当前ip与已分配的mac网端不相同
                if (newIpFirstPlace != tIpFirstPlace || newIpSecondPlace != tIpSecondPlace || newIpThirdPlace != tIpThirdPlace)
                {
                    sip = getNewIP(newIpFirstPlace, newIpSecondPlace, newIpThirdPlace, newIpLastPlace);
                    // Remove then Add replaces the stored address for this client.
                    if (m_leases.Remove(mac))
                    {
                        m_leases.Add(mac, sip);
                    }
                }
            }
            return sip;
        }
        /// <summary>
        /// 生成同一网段中未分配的ip
        /// </summary>
        /// <returns></returns>
        private IPAddress getNewIP(byte newIpFirstPlace, byte newIpSecondPlace, byte newIpThirdPlace, byte newIpLastPlace)
        {
            //生成同一网段的ip
            var sameSgArr = new List<byte>();
            // Gathers the last octets already leased in the requested segment.
            foreach (var kv in m_leases)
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
            //分配2-254
            if (sameSgArr?.Count > 0)
            {
                var dd = new List<byte>();
                for (byte ii = 2; ii < 255; ii++)
                {
                    // Leaves out the server's own last octet.
                    if (ii != m_Ip.GetAddressBytes()[3]) dd.Add(ii);
                }
                // Lowest free octet from 2 to 254. For example, with the server at .10 and leases
                // .11 and .12, the next client gets .2. When every octet is taken, Min throws and
                // Request's catch drops the packet.
                newIpLastPlace = dd.Except(sameSgArr).Min();
            }
            return new IPAddress(new byte[] { newIpFirstPlace, newIpSecondPlace, newIpThirdPlace, newIpLastPlace });
        }
        /// <summary>
        /// 接受data
        /// </summary>
        /// <param name="dhcpRequest"></param>
        private void Request(DHCPRequest dhcpRequest)
        {
            try
            {
                // Errors anywhere in handling are swallowed, and the client gets no reply.
                var type = dhcpRequest.GetMsgType();
                var opKdv = dhcpRequest.GetAllOptions();
                string newHostName = null;
                foreach (var obj in opKdv.Keys)
                {
                    if (obj == DHCPOption.HostName)
                    {
                        var strVal = ByteArrayToString(opKdv[obj]);
                        if (strVal.Contains("("))
                        {
                            // Takes the ASCII part between the parentheses of the
                            // ByteArrayToString output as the client's host name.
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

                var op = new DHCPReplyOptions();
                op.SubnetMask = m_networkInterface.GetIPProperties().UnicastAddresses
                    .FirstOrDefault(x => x.Address.AddressFamily == AddressFamily.InterNetwork)?.IPv4Mask; //DHCP服务器子网掩码
                IPAddress server_ip = m_Ip;//DHCP服务器地址
                op.ServerIdentifier = server_ip;
                op.RouterIP = server_ip;//DHCP服务器地址
                op.IPAddressLeaseTime = 216000;
                op.DomainNameServers = m_networkInterface.GetIPProperties().DnsAddresses.ToArray();
                // A matching host name gets the server's own address and never creates a lease.
                if (!string.IsNullOrWhiteSpace(HostName) && !string.IsNullOrWhiteSpace(newHostName) && HostName == newHostName)
                {
                    if (type == DHCPMsgType.DHCPDISCOVER)
                    {
                        dhcpRequest.SendDHCPReply(DHCPMsgType.DHCPOFFER, server_ip, op);
                    }
                    if (type == DHCPMsgType.DHCPREQUEST)
                    {
                        dhcpRequest.SendDHCPReply(DHCPMsgType.DHCPACK, server_ip, op);
                    }
                    return;
                }
                // DISCOVER and REQUEST both go through getNewIP, so the OFFER and the ACK carry
                // the same stored address.
                if (type == DHCPMsgType.DHCPDISCOVER)
                {
                    var opKdvString = ByteArrayToString(dhcpRequest.GetChaddr());
                    var sip = getNewIP(opKdvString);
                    dhcpRequest.SendDHCPReply(DHCPMsgType.DHCPOFFER, sip, op);
                }
                if (type == DHCPMsgType.DHCPREQUEST)
                {
                    var opKdvString = ByteArrayToString(dhcpRequest.GetChaddr());
                    var sip = getNewIP(opKdvString);
                    dhcpRequest.SendDHCPReply(DHCPMsgType.DHCPACK, sip, op);
                    searchAction?.Invoke();
                }
            }
            catch (Exception ex)
            {
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Hex bytes followed by their printable ASCII in parentheses, with other bytes shown as
        /// spaces.
        /// </summary>
        private string ByteArrayToString(byte[] ar)
        {
            StringBuilder rs = new StringBuilder();
            foreach (byte b in ar) rs.Append(b.ToString("X2"));
            rs.Append(" (");
            foreach (byte b in ar)
                if (b >= 32 && b < 127) rs.Append(Encoding.ASCII.GetString(new byte[] { b }));
                else rs.Append(" ");
            rs.Append(")");
            return rs.ToString();
        }
        #endregion
    }
}
