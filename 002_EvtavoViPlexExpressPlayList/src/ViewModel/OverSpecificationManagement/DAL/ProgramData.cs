using Newtonsoft.Json;
using Evtavo.ViPlex.Express.PlayList.ViewModel.OverSpecificationManagement.DAL;
using System;
using System.Collections.Generic;

namespace Evtavo.ViPlex.Express.PlayList.ViewModel.OverSpecificationManagement.DAL
{
   /// <summary>
   /// One entry of ProgramData.PageItems; the page data sits under the "pageInfo" key, not at the
   /// entry's top level.
   /// </summary>
   public class PageItem
    {
        [JsonProperty("pageInfo")]
        public PageInfo PageInfo { get; set; }
    }

    /// <summary>
    /// The JsonProperty strings are the JSON keys. C# members can be renamed, but changing a key
    /// string changes the JSON.
    /// </summary>
    public class ProgramData
    {
        [JsonProperty("programName")]
        public string ProgramName { get; set; }

        [JsonProperty("platform")]
        public string Platform { get; set; }

        [JsonProperty("memory")]
        public int Memory { get; set; }

        [JsonProperty("modelId")]
        public string ModelId { get; set; }

        /// <summary>
        /// Held as a string, so the JSON value is quoted text, not a number.
        /// </summary>
        [JsonProperty("pageCount")]
        public string PageCount { get; set; }

        [JsonProperty("source")]
        public string Source { get; set; }

        [JsonProperty("overSpec")]
        public bool OverSpec { get; set; }
        /// <summary>
        /// 超规类型   （1:绝对值，2：乘数，3：倍数）
        /// </summary>
        [JsonProperty("overSpecType")]
        public int OverSpecType { get; set; }

        [JsonProperty("pageItems")]
        public List<PageItem> PageItems { get; set; }

        [JsonProperty("synchrPlay")]
        public bool synchrPlay { get; set; }

        [JsonProperty("programId")]
        public int programId { get; set; }

        [JsonProperty("superScreen")]
        public bool superScreen { get; set; }
    }

    /// <summary>
    /// Each maximum is paired with the program's own figure: pageTotalThroughput with
    /// maxThroughput, and ActualWindowCount with maxWindowCount.
    /// </summary>
    public class OverSpecThroughput
    {
        /// <summary>
        /// 节目总吞吐量
        /// </summary>
        [JsonProperty("pageTotalThroughput")]
        public int pageTotalThroughput { get; set; }

        /// <summary>
        /// 最大吞吐量
        /// </summary>
        [JsonProperty("maxThroughput")]
        public int maxThroughput { get; set; }

        /// <summary>
        /// 最大窗口个数
        /// </summary>
        [JsonProperty("maxWindowCount")]
        public int maxWindowCount { get; set; }

        /// <summary>
        /// 总窗口个数
        /// </summary>
        [JsonProperty("actualWindowCount")]
        public int ActualWindowCount { get; set; }
    }

    /// <summary>
    /// Carries no JsonProperty attributes, so Json.NET writes the member names as keys, and
    /// renaming a member renames its key. Rate and size values are held as strings.
    /// </summary>
    public class OverShowInfo
    {
        /// <summary>
        /// 超规节目编号
        /// </summary>
        public int pageId { get; set; }

        /// <summary>
        /// 帧率
        /// </summary>
        public string FPS { get; set; }

        /// <summary>
        /// 码率
        /// </summary>
        public string byteRate { get; set; }

        /// <summary>
        /// 编码格式
        /// </summary>
        public string codec { get; set; }

        /// <summary>
        /// 节目高度
        /// </summary>
        public string height { get; set; }

        /// <summary>
        /// 节目宽度
        /// </summary>
        public string width { get; set; }

        /// <summary>
        /// 错误类型列表  0 : 超过媒体能力(1080p60-HRED)： 帧率 FPS x.xx FPS 超过 X支持的帧率范围(15.00 to 13.00FPS)     帧率不超  为null  可能超一种  或者两种
        /// 1: 媒体类型：不该不在媒体能力界面设置 该文件格式不支持 (.avi)
        /// 2: 媒体码率超限制： 超过媒体能力(1080p60-HRED) 码率 xx Mb/s 超过设备分辨率支持的码率范围(xx to xxMb/s)
        /// 3:编码格式超限制： 不支持的编码格式 XXXX
        /// 4: 节目高度超限制   超过媒体能力(1080p60-HRED)节目高度大于 xxxx
        /// 5：节目宽度超限制   超过媒体能力(1080p60-HRED)节目宽度大于 xxxx
        /// 6：节目帧率超限制   超过媒体能力(1080p60-HRED)节目帧率大于 xx
        /// 7:  节目码率超限制   超过媒体能力(1080p60-HRED)节目码率大于 xx
        /// </summary>
        public List<int> overSpecErrorCode { get; set; }
        /// <summary>
        /// 文件后缀
        /// </summary>
        public string postfix { get; set; }
    }

}
