/*
 * Holds machine details. OS version and primary-monitor resolution are read from the running
 * system at construction, the list properties start empty, and the remaining strings stay null
 * until assigned.
 */
using Evtavo.Platform.Global;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Evtavo.Platform.PCInfo
{
    public class PCInfoData
    {
        public string CreateTime { get; set; }

        public string ActiveTime { get; set; }

        public string OSVersion { get; set; } = Environment.OSVersion.VersionString.ToString();

        /// <summary>
        /// Example: a 1920 by 1080 primary monitor gives "1920 x 1080".
        /// </summary>
        public string WindowSize { get; set; } = SystemInformation.PrimaryMonitorSize.Width + " x " + SystemInformation.PrimaryMonitorSize.Height;

        public string SystemPageSize { get; set; }

        public string CPUType { get; set; }

        public string OsFullName { get; set; }

        public List<string> Mac { get; set; } = new List<string>();

        public List<VideoControllerInfo> VideoControllerInfoList { get; set; } = new List<VideoControllerInfo>();

        public List<string> Ip { get; set; } = new List<string>();

    }
}
