/*
 * JSON model that pairs a transcoding input path with its output path and the media information,
 * mapped to inputFilePath, outputFilePath and mediaInfo.
 */
using Newtonsoft.Json;

namespace Evtavo.ViPlex.Express.PlayList.ViewModel.OverSpecificationManagement.DAL
{
    public class SpecMediaTranscodingReJson
    {
        /// <summary>
        /// 输入文件路径
        /// </summary>
        [JsonProperty("inputFilePath")]
        public string InputFilePath { get; set; }
        /// <summary>
        /// 输出文件路径
        /// </summary>
        [JsonProperty("outputFilePath")]
        public string OutputFilePath { get; set; }

        /// <summary>
        ///媒体信息
        /// </summary>
        [JsonProperty(("mediaInfo"))]
        public MediaInfo mediaInfo { get; set; }
    }
}
