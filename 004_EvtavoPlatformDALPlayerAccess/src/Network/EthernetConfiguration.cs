/*
 * Describes one Ethernet interface's addressing as a serializable contract: interface name, IPv6
 * scope ID, the DHCP switch, and static IP, mask, gateway and DNS list. Three constructors cover
 * the empty, DHCP-only and fully static cases.
 */
using System.Runtime.Serialization;

namespace Evtavo.Platform.DAL.Player.Access.Network
{
    /// <summary>
    /// 以太网接口配置
    /// </summary>
    [DataContract]
    public class EthernetConfiguration
    {
        /// <summary>
        /// Field initializers give a new object scope ID -1 and interface name eth0 unless a caller
        /// sets the properties afterwards.
        /// </summary>
        int _scopeId = -1;
        string _name = "eth0";

        /// <summary>
        /// IP6scope ID
        /// </summary>
        [DataMember(Name = "scopeId")]
        public int ScopeId { get { return _scopeId; } set { _scopeId=value; } }

        /// <summary>
        /// 网络接口名称
        /// </summary>
        [DataMember(Name = "name")]
        public string Name { get { return _name; } set { _name = value; } }

        /// <summary>
        /// DHCP
        /// </summary>
        [DataMember(Name = "dhcp")]
        public bool DHCPEnabled { get; set; }

        /// <summary>
        /// IP地址
        /// </summary>
        [DataMember(Name = "ip")]
        public string IpAddress { get; set; }

        /// <summary>
        /// 掩码
        /// </summary>
        [DataMember(Name = "mask")]
        public string SubnetMask { get; set; }

        /// <summary>
        /// 网关
        /// </summary>
        [DataMember(Name = "gateWay")]
        public string DefaultGateway { get; set; }

        /// <summary>
        /// DNS
        /// </summary>
        [DataMember(Name = "dns")]
        public string[] Dns { get; set; }

        /// <summary>
        /// Sets only the DHCP switch, so IP, mask, gateway and DNS stay null and the object carries
        /// no static addressing.
        /// </summary>
        public EthernetConfiguration(bool dhcpEnable)
        {
            DHCPEnabled = dhcpEnable;
        }

        /// <summary>
        /// Fills every addressing field; the DNS array is stored by reference, so later changes to
        /// the caller's array show up here.
        /// </summary>
        public EthernetConfiguration(bool dhcpEnable,string ip,string subnetMask,string defaultGateway,string[] dns)
        {
            DHCPEnabled = dhcpEnable;
            IpAddress = ip;
            SubnetMask = subnetMask;
            DefaultGateway = defaultGateway;
            Dns = dns;
        }

        /// <summary>
        /// Keeps the field defaults and leaves DHCP false and every address field null.
        /// </summary>
        public EthernetConfiguration()
        {

        }
    }
}
