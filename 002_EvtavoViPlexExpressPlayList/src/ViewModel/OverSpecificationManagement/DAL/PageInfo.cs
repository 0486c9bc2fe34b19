/*
 * JSON model for one page of a program in the over-specification data: its ids, name, window list
 * and throughput deduction score, each mapped to a camelCase key.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Evtavo.ViPlex.Express.PlayList.ViewModel.OverSpecificationManagement.DAL
{
    /// <summary>
    /// When incoming JSON lacks a key, that property keeps its default: 0 for the ids, null for the
    /// name, window list and throughput.
    /// </summary>
    public class PageInfo
    {
        /// <summary>
        /// 页面ID
        /// </summary>
        [JsonProperty("pageId")]
        public int PageId { get; set; }

        /// <summary>
        /// 页面在节目中的ID
        /// </summary>
        [JsonProperty("uuid")]
        public int Uuid { get; set; }

        /// <summary>
        /// 页面名称
        /// </summary>
        [JsonProperty("pageName")]
        public string pageName { get; set; }

        /// <summary>
        /// 窗口列表
        /// </summary>
        [JsonProperty("windowInfo")]
        public List<WindowInfo> WindowInfoList { get; set; }

        /// <summary>
        /// 超规吞吐扣分score
        /// </summary>
        [JsonProperty("overSpecThroughput")]
        public OverSpecThroughput overSpecThroughput { get; set; }
    }
}
