/*
 * Gathers a snapshot of this machine into a PCInfoData record. It takes time values from
 * InfoTimeHelper, and reads CPU, video controllers, total physical memory and OS name through WMI
 * and ComputerInfo. It also collects MAC and IPv4 address lists from the network interfaces. Each
 * hardware helper catches its own errors and falls back to 'UnKnow', 0, null or an empty list
 * instead of throwing. Failures in the main hardware block are appended to SystemErrorLog.txt in
 * the configured log folder.
 */
using Newtonsoft.Json;
using Evtavo.Platform.Global;
using System;
using System.Collections.Generic;
using System.Management;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace Evtavo.Platform.PCInfo
{
    public class PCInfoHelper
    {
        public static PCInfoData GetPcInfoData(bool macReplac = false)
        {
            var pc = new PCInfoData();
            pc.CreateTime = InfoTimeHelper.GetVModeNewTime();
            pc.ActiveTime = InfoTimeHelper.GetVModeActivationTime();

            // If one of these steps throws, fields set before it keep their values and later ones
            // stay unset; the error is logged and MAC and IP collection still runs.
            try
            {
                pc.CPUType = GetCpuInfo();
                pc.VideoControllerInfoList = GetVideoControllerInfo();
                pc.SystemPageSize = GetPhisicalMemory().ToString();
                pc.OsFullName = new Microsoft.VisualBasic.Devices.ComputerInfo().OSFullName;
            }
            catch (Exception ex)
            {
                FileManager.WriteToFileAppend(System.IO.Path.Combine(ConfigFileManager.LogFilePath, "SystemErrorLog.txt"), $"PCInfoData GetPcInfoData Exception:{ex.Message};{ex.StackTrace}");
            }

            pc.Mac = GetMacList();
            // With macReplac set, the list is read again and passed through
            // DataUtil.InitMacAddress, whose result replaces the raw list.
            if (macReplac)
            {
                pc.Mac = DataUtil.InitMacAddress(GetMacList());
            }
            pc.Ip = GetIpList();
            return pc;
        }


        #region 获取物理内存，以M为单位
        /// <summary>
        /// 获取物理内存，以M为单位
        /// </summary>
        /// <returns></returns>
        private static int GetPhisicalMemory()
        {
            try
            {
                ManagementObjectSearcher searcher = new ManagementObjectSearcher();
                // Only the Capacity column is requested; it gives a per-module size in bytes.
                searcher.Query = new SelectQuery("Win32_PhysicalMemory ", "", new string[] { "Capacity" });
                ManagementObjectCollection collection = searcher.Get();
                ManagementObjectCollection.ManagementObjectEnumerator em = collection.GetEnumerator();

                long capacity = 0;
                while (em.MoveNext())
                {
                    ManagementBaseObject baseObj = em.Current;
                    // A missing Capacity property or an unparsable value makes the whole result 0,
                    // while a null value just skips that module.
                    if (baseObj.Properties["Capacity"] == null)
                    {
                        return 0;
                    }
                    if (baseObj.Properties["Capacity"].Value != null)
                    {
                        try
                        {
                            capacity += long.Parse(baseObj.Properties["Capacity"].Value.ToString());
                        }
                        catch
                        {
                            return 0;
                        }
                    }
                }
                // Bytes are divided by 1024 twice to give MB, e.g. two 8589934592-byte modules sum
                // to 17179869184, giving 16384.
                return (int)(capacity / 1024 / 1024);
            }
            catch (Exception)
            {
                return 0;
            }
        }
        #endregion
        #region 获取cpu信息
        private static string GetCpuInfo()
        {
            try
            {
                ManagementObjectSearcher driveID = new ManagementObjectSearcher("root\\CIMV2", "SELECT * FROM Win32_Processor");
                foreach (ManagementObject mo in driveID.Get())
                {
                    try
                    {
                        // Returns from the first processor whose Name and CurrentClockSpeed can be
                        // read, e.g. 'X,3600 Mhz,8 Processer'. The count is
                        // Environment.ProcessorCount for the whole machine, not a per-object
                        // value.
                        return mo.GetPropertyValue("Name").ToString() + "," + mo.GetPropertyValue("CurrentClockSpeed").ToString() + " Mhz," + Environment.ProcessorCount.ToString() + " Processer";
                    }
                    catch
                    {

                    }
                }
                // Reached when no processor instance could be read.
                return "UnKnow";
            }
            catch (Exception)
            {
                return "UnKnow";
            }
        }
        #endregion


        #region 取得本机的Mac地址集
        /// <summary>
        /// 取得本机的Mac地址集
        /// </summary>
        /// <returns></returns>
        public static List<string> GetMacList()
        {
            List<String> macList = new List<string>();
            string result = "";
            try
            {
                // Every interface is included regardless of its state, unlike GetIpList, which
                // keeps only interfaces that are up.
                NetworkInterface[] nis = NetworkInterface.GetAllNetworkInterfaces();

                foreach (NetworkInterface ni in nis)
                {
                    // BitConverter gives hyphenated hex such as '00-1A-2B-3C-4D-5E'. An interface
                    // with no physical address yields an empty string and is skipped. Others are
                    // stored without hyphens, as '001A2B3C4D5E'.
                    result = BitConverter.ToString(ni.GetPhysicalAddress().GetAddressBytes());
                    if (result != "")
                    {
                        result = result.Replace("-", "");
                        macList.Add(result);
                    }
                }

                
            }
            catch (Exception)
            {

            }
            // An exception partway through leaves the addresses already gathered in the returned
            // list.
            return macList;
        }
        #endregion

        #region 取得本机的IP地址集
        /// <summary>
        /// 得到IP地址集
        /// </summary>
        /// <returns></returns>
        public static List<string> GetIpList()
        {
            List<String> ipList = new List<string>();
            try
            {
                foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())  //循环网络接口
                {
                    if (ni.OperationalStatus == OperationalStatus.Up)   //只处理已启用的网络接口
                    {
                        foreach (UnicastIPAddressInformation ip in ni.GetIPProperties().UnicastAddresses)  //循环网络接口，得到ip地址 ，把所有ip添加到列表
                        {
                            // Only IPv4 addresses are kept; IPv6 entries on the same interface are
                            // ignored.
                            if (ip.Address.AddressFamily == AddressFamily.InterNetwork)    //InterNetwork：IP version 4
                                ipList.Add(ip.Address.ToString()); //添加
                        }
                    }
                }
            }
            catch (Exception)
            {

            }
            return ipList;
        }
        #endregion        

        #region 获取显卡信息
        private static System.Collections.Generic.List<VideoControllerInfo> GetVideoControllerInfo()
        {
            try
            {
                List<VideoControllerInfo> list = new List<VideoControllerInfo>();
                ManagementObjectSearcher videoController = new ManagementObjectSearcher("select * from Win32_VideoController");
                foreach (ManagementObject mo in videoController.Get())
                {
                    VideoControllerInfo vci = new VideoControllerInfo();
                    // Each null property value is stored as 'UnKnow', so every field of the record
                    // is non-null.
                    vci.Name = mo["Name"] == null ? "UnKnow" : mo["Name"].ToString();
                    vci.DeviceID = mo["DeviceID"] == null ? "UnKnow" : mo["DeviceID"].ToString();
                    vci.AdapterRAM = mo["AdapterRAM"] == null ? "UnKnow" : mo["AdapterRAM"].ToString();
                    vci.AdapterDACType = mo["AdapterDACType"] == null ? "UnKnow" : mo["AdapterDACType"].ToString();
                    vci.Monochrome = mo["Monochrome"] == null ? "UnKnow" : mo["Monochrome"].ToString();
                    vci.InstalledDisplayDrivers = mo["InstalledDisplayDrivers"] == null ? "UnKnow" : mo["InstalledDisplayDrivers"].ToString();
                    vci.DriverVersion = mo["DriverVersion"] == null ? "UnKnow" : mo["DriverVersion"].ToString();
                    vci.VideoProcessor = mo["VideoProcessor"] == null ? "UnKnow" : mo["VideoProcessor"].ToString();
                    vci.VideoArchitecture = mo["VideoArchitecture"] == null ? "UnKnow" : mo["VideoArchitecture"].ToString();
                    vci.VideoMemoryType = mo["VideoMemoryType"] == null ? "UnKnow" : mo["VideoMemoryType"].ToString();                    
                    list.Add(vci);
                }
                return list;

            }
            catch (Exception)
            {
                // Any WMI failure returns null rather than an empty list, so
                // VideoControllerInfoList may be null.
                return null;
            }


        }



        #endregion
    }
}
