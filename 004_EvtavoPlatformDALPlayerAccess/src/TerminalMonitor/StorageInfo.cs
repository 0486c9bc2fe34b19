/*
 * Describes one storage area of a terminal for serialization: its reserved, total and available
 * sizes, its kind, and an alarm threshold, with every size held as a long.
 */
using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Evtavo.Platform.DAL.Player.Access.TerminalMonitor
{
    /// <summary>
    /// The DataMember names set the wire keys, and the Json.NET converter on Type writes the enum
    /// by its name rather than its number, so readers must accept names.
    /// </summary>
    [DataContract]
    public class StorageInfo
    {
        /// <summary>
        /// 磁盘保留空间大小
        /// </summary>
        [DataMember(Name = "diskReserveSize")]
        public long DiskReserveSize { set; get; }

        /// <summary>
        /// 磁盘总空间大小
        /// </summary>
        [DataMember(Name = "diskTotalSize")]
        public long DiskTotalSize { set; get; }

        /// <summary>
        /// 磁盘剩余空间大小
        /// </summary>
        [DataMember(Name = "diskAvailableSize")]
        public long DiskAvailableSize { set; get; }

        /// <summary>
        /// 磁盘类型
        /// </summary>
        [DataMember(Name = "type")]
        [JsonConverter(typeof(StringEnumConverter))]
        public DirectoryInfoType Type { set; get; }

        /// <summary>
        /// 磁盘警戒值，磁盘空间小于等于警戒值时，触发磁盘空间阀值报警事件
        /// </summary>
        [DataMember(Name = "diskCriticalSize")]
        public long DiskCriticalSize { set; get; }
    }
}
