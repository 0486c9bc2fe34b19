/*
 * Reports a terminal's overall disk totals together with a per-storage breakdown made of
 * StorageInfo entries.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Evtavo.Platform.DAL.Player.Access.TerminalMonitor
{
    [DataContract]
    public class TerminalDiskInfo
    {


        /// <summary>
        /// 硬盘总空间MB
        /// </summary>
        [DataMember(Name = "diskTotalSize")]
        public float DiskTotalSize
        {
            get;
            set;
        }

        /// <summary>
        /// 硬盘可使用空间MB
        /// </summary>
        [DataMember(Name = "diskAvailableSize")]
        public float DiskAvailableSize
        {
            get;
            set;
        }

        /// <summary>
        /// This has no initializer, so it stays null unless it is set or present in the input;
        /// these totals are float while StorageInfo sizes are long.
        /// </summary>
        [DataMember(Name = "storageInfos")]
        public List<StorageInfo> storageInfos
        {
            get;
            set;
        }
    }
}
