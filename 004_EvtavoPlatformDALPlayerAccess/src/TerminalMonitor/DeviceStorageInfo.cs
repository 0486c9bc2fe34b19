/*
 * Maps the payload's Storage.TotalHardDiskStorage value into a nested pair of data-contract
 * classes.
 */
using System.Runtime.Serialization;

namespace Evtavo.Platform.DAL.Player.Access.TerminalMonitor
{
    [DataContract]
    public class DeviceStorageInfo
    {
        [DataMember(Name = "Storage")]
        public Storage Storage { get; set; }
    }

    [DataContract]
    public class Storage
    {
        [DataMember(Name = "TotalHardDiskStorage")]
        public double TotalHardDiskStorage { get; set; }
    }
}
