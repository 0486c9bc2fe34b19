/*
 * Media properties read from JSON.
 */
using Newtonsoft.Json;

namespace Evtavo.Platform.Source.Data
{
    /// <summary>
    /// 媒体信息实体类
    /// </summary>
    public class MediaInfo
    {
        /// <summary>
        /// Width, height, frame rate, byte rate, codec and postfix are all kept as strings, so
        /// callers parse any numbers themselves.
        /// </summary>
        [JsonProperty("width")]
        public string Width { get; set; }

        [JsonProperty("height")]
        public string Height { get; set; }

        /// <summary>
        /// This JSON key is upper-case "FPS", unlike the other camel-case keys.
        /// </summary>
        [JsonProperty("FPS")]
        public string FPS { get; set; }

        [JsonProperty("byteRate")]
        public string ByteRate { get; set; }

        [JsonProperty("codec")]
        public string Codec { get; set; }

        [JsonProperty("postfix")]
        public string Postfix { get; set; }
    }
}
