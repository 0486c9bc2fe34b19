/*
 * Plain data contracts for receive-card monitoring replies. MonitorInfo holds one
 * ScreenMonitorInfo per screen. Each of those holds card monitor data with version strings and a
 * device map. None of these classes derives from ViewModelBase, so they raise no change
 * notification.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Evtavo.Platform.DAL.Player.Access.ReceiveCard
{
    [DataContract()]
    public class MonitorInfo
    {
        [DataMember(Name = "screenMonitorData")]
        public List<ScreenMonitorInfo> ScreenMonitorData { get; set; }
    }

    [DataContract()]
    public class ScreenMonitorInfo
    {
        [DataMember(Name = "receiveCardMonitorInfo")]
        public ReceiveCardMonitorInfo ReceiveCardMonitorInfo { get; set; }

        [DataMember(Name = "monitorCardMonitorInfoList")]
        public ReceiveCardMonitorInfo MonitorCardMonitorInfoList { get; set; }
    }

    [DataContract()]
    public class ReceiveCardMonitorInfo
    {
        [DataMember(Name = "fpgaHardwareVersionInfo")]
        public string fpgaVersion { get; set; }

        [DataMember(Name = "mcuHardwareVersionInfo")]
        public string mcuVersion { get; set; }

        /// <summary>
        /// The list starts empty, so reading DeviceMapList on a new instance never gives null.
        /// ScreenMonitorData above has no initializer and stays null until set.
        /// </summary>
        [DataMember(Name = "deviceMapList")]
        public List<CardDevice> DeviceMapList { get; set; } = new List<CardDevice>();

    }

    [DataContract()]
    public class CardDevice
    {
        [DataMember(Name = "receiveCardMonitorInfo")]
        public bool IsExisted { get; set; }
    }
}
