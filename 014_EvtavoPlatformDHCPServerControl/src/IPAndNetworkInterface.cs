/*
 * Holds a network adapter together with one of its IP addresses, in two settable properties that
 * the constructor fills.
 */
using System.Net;
using System.Net.NetworkInformation;

namespace Evtavo.Platform.DHCPServerControl
{
    public class IPAndNetworkInterface
    {
        public NetworkInterface networkInterface { get; set; }
        public IPAddress iPAddress { get; set; }
        public IPAndNetworkInterface(NetworkInterface networkInterface, IPAddress iPAddress)
        {
            this.networkInterface = networkInterface;
            this.iPAddress = iPAddress;
        }

    }
}
