/*
 * Data classes for the receive-card configuration exchange: the folder the terminal reports, the
 * name of an uploaded file, and the scan-board layout sent as the sending-card configuration.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Evtavo.Platform.DAL.Player.Access.ScreenConfig
{
    /// <summary>
    /// 终端存放接收卡配置文件的目录（46/5/4 的应答）
    /// </summary>
    public class ReceiveCardFilePath
    {
        [JsonProperty("filePath")]
        public string FilePath { get; set; }
    }

    /// <summary>
    /// 已上传的接收卡配置文件名（46/4/4）
    /// </summary>
    public class ReceiveCardFileName
    {
        [JsonProperty("fileName")]
        public string FileName { get; set; }

        /// <summary>
        /// This is the only constructor, so Newtonsoft builds the object through it and matches the
        /// parameter fileName to the property by name.
        /// </summary>
        public ReceiveCardFileName(string fileName)
        {
            FileName = fileName;
        }
    }
}

namespace Evtavo.Platform.DAL.Player.Access.ScreenConfig.Model
{
    /// <summary>
    /// 一块扫描板（接收卡）在屏上的位置、大小与串联序号
    /// </summary>
    public class ScanInfo
    {
        public int PortIndex { get; set; }
        public int ConnectIndex { get; set; }
        public int X { get; set; }
        public int Y { get; set; }
        public int XInPort { get; set; }
        public int YInPort { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
    }

    /// <summary>
    /// 发送卡配置（46/4/2）：各扫描板信息
    /// </summary>
    public class ScreenConfigPara
    {
        /// <summary>
        /// Starts as an empty list, so readers can iterate it without a null check.
        /// </summary>
        public List<ScanInfo> ScanInfos { get; set; } = new List<ScanInfo>();
    }
}
