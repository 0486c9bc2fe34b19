// Stand-in for DotNetProjects.DhcpServer (not served): message types, option codes and reply options of RFC 2131/2132.
using System;
using System.Net;

namespace DotNetProjects.DhcpServer
{
    /// <summary>Values of option 53 (DHCP message type).</summary>
    public enum DHCPMsgType : byte
    {
        DHCPDISCOVER = 1,
        DHCPOFFER = 2,
        DHCPREQUEST = 3,
        DHCPACK = 5,
    }

    /// <summary>Option codes (RFC 2132); any other code read from a packet keeps its number.</summary>
    public enum DHCPOption : byte
    {
        Pad = 0,
        SubnetMask = 1,
        Router = 3,
        DomainNameServer = 6,
        HostName = 12,
        AddressTime = 51,
        DHCPMessageTYPE = 53,
        DHCPServerIdentifier = 54,
        ParameterList = 55,
        End = 255,
    }

    /// <summary>What the server puts in an OFFER or ACK; null members are left out.</summary>
    public class DHCPReplyOptions
    {
        public IPAddress SubnetMask;
        public IPAddress ServerIdentifier;
        public IPAddress RouterIP;
        public UInt32 IPAddressLeaseTime;
        public IPAddress[] DomainNameServers;
    }
}
