using System.Collections.Generic;

namespace Evtavo.Platform.DAL.Player.Access.Common
{
    /// <summary>
    /// Version is compared with the service version on the device to decide whether an upgrade is
    /// needed.
    /// </summary>
    public class UpdateRoot
    {
        /// <summary>
        ///  "6.10.3.4",升级文件版本,主要与器件上运行服务版本比对是否需要升级 
        /// </summary>
        public string version { get; set; }
        /// <summary>
        /// 升级包文件总大小
        /// </summary>
        public int totalSize { get; set; }
        /// <summary>
        ///"multifunction Screen control card upgrade package V~~"
        /// </summary>
        public string description { get; set; }
        /// <summary>
        /// "patch" rom    [文件类型:  patch: 升级补丁包, rom: 固件升级包，ota：整体升级包（微软镜像）]
        /// </summary>
        public string packetType { get; set; }
        /// <summary>
        /// 0-不重启，重启方式由包类型id来确定
        /// 1-重启子模块
        /// 2-重启整机
        /// </summary>
        public string excutionType { get; set; }
        public string createdDate { get; set; }
        public List<PackagesItem> packages { get; set; }
    }
}
