/*
 * Polls the network adapters on a timer and keeps at most one DHCPServerManagerT in the shared
 * field. When an up Ethernet adapter has a non-loopback IPv4 address and no real gateway, a server
 * is started on that address. When no Ethernet adapter is up any longer, the server is stopped and
 * discarded. Each start, start failure and stop is appended to the search log.
 */
using System;
using System.Net.NetworkInformation;
using Evtavo.Platform.Global;

namespace Evtavo.Platform.DHCPServerControl
{
    public class NetworkInterfaceChangeTracker
    {
        private System.Threading.Timer _timer;

        private DHCPServerManagerT dhcpServerManagerT;
        public void StartTracking()//用windows提供的API为基础，每2秒检测一次网络信息
        {
            // The first check runs at once (due time 0), then every 2000 ms on a thread-pool
            // thread.
            _timer = new System.Threading.Timer(new System.Threading.TimerCallback(CheckNetworkChanges), null, 0, 2000);
        }
        public void StopTracking()
        {
            _timer.Dispose();
            // Also stops any running server. The field is left set, so the next check, if the
            // timer had already queued one, will not start another.
            dhcpServerManagerT?.Stop();
        }
        private void CheckNetworkChanges(object state)
        {
            UpdateDhcpServerForEthernet();
        }
        private void UpdateDhcpServerForEthernet()
        {
            bool hasEthernet = false;
            NetworkInterface[] interfaces = NetworkInterface.GetAllNetworkInterfaces();
            foreach (NetworkInterface ni in interfaces)
            {
                if (ni.NetworkInterfaceType == NetworkInterfaceType.Ethernet && ni.OperationalStatus == OperationalStatus.Up)
                {
                    // Adapters are tried on every pass until one of them starts a server.
                    if (dhcpServerManagerT == null)
                    {
                        StartDhcpServerIfNoGateway(ni);
                    }
                    hasEthernet = true;
                }
            }
            // Stops only when no Ethernet adapter is up at all. If the served adapter goes down
            // while another stays up, the server keeps running.
            if (!hasEthernet && dhcpServerManagerT != null)
            {
                dhcpServerManagerT.Stop();
                FileManager.WriteToFileAppend(DataUtil.SearchLogPath, string.Format("dhcp stop {0}", dhcpServerManagerT.m_Ip));
                dhcpServerManagerT = null;
            }
        }

        private void StartDhcpServerIfNoGateway(NetworkInterface ni)
        {
            IPInterfaceProperties props = ni.GetIPProperties();
            foreach (UnicastIPAddressInformation addrInfo in props.UnicastAddresses)
            {
                if (addrInfo.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork && !"127.0.0.1".Equals(addrInfo.Address.ToString())
                    && props.GatewayAddresses != null)
                {
                    bool hasGateway = false;
                    foreach (GatewayIPAddressInformation vv in props.GatewayAddresses)
                    {
                        if (!"0.0.0.0".Equals(vv.Address.ToString()))
                        {
                            hasGateway = true;
                            break;
                        }
                    }
                    if (!hasGateway)
                    {
                        FileManager.WriteToFileAppend(DataUtil.SearchLogPath, string.Format("dhcp start {0}", addrInfo.Address));
                        dhcpServerManagerT = new DHCPServerManagerT();
                        dhcpServerManagerT.m_Ip = addrInfo.Address;
                        dhcpServerManagerT.m_networkInterface = ni;
                        try
                        {
                            dhcpServerManagerT.Start();
                            FileManager.WriteToFileAppend(DataUtil.SearchLogPath, string.Format("dhcp end {0}", addrInfo.Address));
                        }
                        catch (Exception ex)
                        {
                            FileManager.WriteToFileAppend(DataUtil.SearchLogPath, string.Format("dhcp Exception {0} {1} {2}", addrInfo.Address, ex.Message, ex.StackTrace));
                            // Resetting the field lets the next timer tick try again.
                            dhcpServerManagerT = null;
                        }
                    }
                }
            }
        }
    }
}
