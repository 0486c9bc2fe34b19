/*
 * Data contracts for a device's system log settings: SysLogConfigPara is what GetSysLogConfig
 * returns, and SetSysLogConfigPara is what SetSysLogConfig sends and reads back. The write type
 * repeats the five scalar settings but has no AvailablePaths, so the storage list travels only
 * from the device.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Evtavo.Platform.DAL.Player.Access.SysLog
{
    [DataContract]
    public class SysLogConfigPara
    {
        [DataMember(Name = "basePath")]
        public string BasePath { get; set; }

        [DataMember(Name = "mode")]
        public string Mode { get; set; }

        [DataMember(Name = "level")]
        public string Level { get; set; }

        [DataMember(Name = "totalLimitSize")]
        public int TotalLimitSize { get; set; }

        [DataMember(Name = "singleLimitSize")]
        public int SingleLimitSize { get; set; }

        /// <summary>
        /// Each entry describes one storage location; its sizes are held as long, while the two
        /// limits above are int.
        /// </summary>
        [DataMember(Name = "availablePaths")]
        public List<AvailablePath> AvailablePaths { get; set; }

        /// <summary>
        /// Nested so its members map the objects inside the availablePaths JSON array.
        /// </summary>
        [DataContract]
        public class AvailablePath
        {
            [DataMember(Name = "freeSize")]
            public long FreeSize { get; set; }

            [DataMember(Name = "name")]
            public string Name { get; set; }

            [DataMember(Name = "path")]
            public string Path { get; set; }

            [DataMember(Name = "totalSize")]
            public long TotalSize { get; set; }

            [DataMember(Name = "type")]
            public string Type { get; set; }
        }
    }
    [DataContract]
    public class SetSysLogConfigPara
    {
        [DataMember(Name = "basePath")]
        public string BasePath { get; set; }

        [DataMember(Name = "mode")]
        public string Mode { get; set; }

        [DataMember(Name = "level")]
        public string Level { get; set; }

        [DataMember(Name = "totalLimitSize")]
        public int TotalLimitSize { get; set; }

        [DataMember(Name = "singleLimitSize")]
        public int SingleLimitSize { get; set; }
    }
}
