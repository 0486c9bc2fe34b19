/*
 * Decides whether a given IPv4 address lies on the same subnet as any IP-enabled network adapter
 * on this machine. It reads adapter settings through WMI and compares the masked octets.
 */
using System;
using System.Management;

namespace Evtavo.Platform.NetworkUtil
{
    public class NetUtil
    {

        #region 检查用户配置的ip是否在局域网中可用

        /// <summary>
        /// 检查用户配置的ip是否在局域网中可用
        /// </summary>
        /// <param name="checkIP">检查的IP地址</param>
        /// <returns></returns>
        public static bool CheckIPIsSubnet(string checkIP)
        {
            // Only the first address and first mask of each enabled adapter are compared; the
            // first adapter that matches ends the search with true.
            ManagementClass mc = new ManagementClass("Win32_NetworkAdapterConfiguration");
            foreach (ManagementObject mo in mc.GetInstances())
            {
                if (Convert.ToBoolean(mo["ipEnabled"]) == true)
                {
                    string ip = ((string[])mo["IPAddress"])[0];
                    string mask = ((string[])mo["IPSubnet"])[0];

                    // The adapter's own address is passed as the gateway argument, so the check
                    // compares the local address with checkIP under the local mask.
                    if (CheckIPMaskGateway(mask, ip, checkIP))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 检查给出的IP地址是否与网关和掩码是在同一网段.
        /// </summary>
        /// <param name="mask">掩码，将掩码转换为二进制，将IP地址与掩码做‘与’.按字节来做.例：255.255.255.0</param>
        /// <param name="gateway">网关.例：192.168.0.1</param>
        /// <param name="ip">The ip.</param>
        /// <returns></returns>
        private static bool CheckIPMaskGateway(string mask, string gateway, string ip)
        {
            string[] ipMask = mask.Split('.');
            string[] ipGateway = gateway.Split('.');
            string[] ipAddress = ip.Split('.');

            for (int i = 0; i < ipMask.Length; i++)
            {
                if ((int.Parse(ipGateway[i]) & int.Parse(ipMask[i])) != (int.Parse(ipAddress[i]) & int.Parse(ipMask[i])))
                {
                    return false;
                }
            }
            return true;
        }
        #endregion
    }
}
