/*
 * JSON model for one window on a page: its id, stacking priority, media list and actual score,
 * plus a separate list of over-spec entries that reuses the MediaInfo type.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Evtavo.ViPlex.Express.PlayList.ViewModel.OverSpecificationManagement.DAL
{
    /// <summary>
    /// Both list properties stay null when their keys are absent, so enumerating them without a
    /// null check throws.
    /// </summary>
    public class WindowInfo
    {
        /// <summary>
        /// 窗口ID
        /// </summary>
        [JsonProperty("windowId")]
        public int WindowId { get; set; }

        /// <summary>
        /// 窗口叠加优先级
        /// </summary>
        [JsonProperty("windowPriority")]
        public int WindowPriority { get; set; }

        /// <summary>
        ///窗口下媒体信息列表 
        /// </summary>
        [JsonProperty("mediaInfos")]
        public List<MediaInfo> MediaInfos { get; set; }

        /// <summary>
        /// 窗口实际得分
        /// </summary>
        [JsonProperty("actualWindowScore")]
        public int ActualWindowScore { get; set; }

        /// <summary>
        /// 窗口超规信息数组
        /// </summary>
        [JsonProperty("overSpecInfo")]
        public List<MediaInfo> OverSpecInfos { get; set; }
    }
}
