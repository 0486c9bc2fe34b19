/*
 * Defines Json.NET data shapes for media specification checks. TargetSpec describes one platform's
 * allowed codecs, colour range, size, frame-rate and byte-rate limits, file suffix and capacity
 * per resolution. TargetSpecInfoList wraps a list of these under "targetSpecInfo". MediaInfo,
 * through its MediaInfoJson wrapper, carries one media item's measured values and its over-spec
 * error codes. Each property maps to a JSON key through JsonProperty, so renaming a C# property
 * keeps the format, while changing a key string breaks it.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Evtavo.ViPlex.Express.PlayList.ViewModel.OverSpecificationManagement.DAL
{
    public class TargetSpec
    {
        /// <summary>
        /// Every limit here is a string, so callers must parse it before comparing it with media
        /// values.
        /// </summary>
        [JsonProperty("platform")]
        public string Platform { get; set; }//规格化平台
        [JsonProperty("codec")]
        public List<string> Codec { get; set; }//支持的编码方式列表
        [JsonProperty("range")]
        public string Range { get; set; }//色彩空间范围
        [JsonProperty("maxWidth")]
        public string MaxWidth { get; set; }//素材宽度上限
        [JsonProperty("minWidth")]
        public string MinWidth { get; set; }//素材宽度下限
        [JsonProperty("maxHeight")]
        public string MaxHeight { get; set; }//素材高度上限
        [JsonProperty("minHeight")]
        public string MinHeight { get; set; }//素材高度下限
        [JsonProperty("maxFPS")]
        public string MaxFPS { get; set; }//帧率上限
        [JsonProperty("minFPS")]
        public string MinFPS { get; set; }//帧率下限
        [JsonProperty("maxByteRate")]
        public string MaxByteRate { get; set; }//码率上限
        [JsonProperty("minByteRate")]
        public string MinByteRate { get; set; }//码率下限
        [JsonProperty("postfix")]
        public string Postfix { get; set; }//文件后缀
        /// <summary>
        /// Each capacity key string must match the incoming JSON exactly as written, which is why
        /// the keys differ from the C# property names.
        /// </summary>
        [JsonProperty("capactity_4k")]
        public string Capacity4K { get; set; }//支持大小_4k
        [JsonProperty("capactity_1080p")]
        public string Capacity1080p { get; set; }//支持大小_1080p
        [JsonProperty("capactity_720p")]
        public string Capacity720p { get; set; }//支持大小_720p
        [JsonProperty("capactity_480p")]
        public string Capacity480p { get; set; }//支持大小_480p
        [JsonProperty("capactity_360p")]
        public string Capacity360p { get; set; }//支持大小_360p
    }
    public class TargetSpecInfoList
    {
        /// <summary>
        /// Top-level key holding the list. A document without this key leaves TargetSpecInfos null.
        /// </summary>
        [JsonProperty("targetSpecInfo")]
        public List<TargetSpec> TargetSpecInfos { get; set; }
    }

    //上传素材的信息json
    public class MediaInfo
    {
        [JsonProperty("mediaId")]
        public int MediaId { get; set; }//素材ID编号
        [JsonProperty("mediaPath")]
        public string MediaPath { get; set; }//素材路径
        [JsonProperty("width")]
        public string Width { get; set; }//宽
        [JsonProperty("height")]
        public string Height { get; set; }//高
        [JsonProperty("FPS")]
        public string FramesPerSecond { get; set; }//帧率
        [JsonProperty("byteRate")]
        public string ByteRate { get; set; }//比特率
        [JsonProperty("codec")]
        public string Codec { get; set; }//编码方式
        [JsonProperty("postfix")]
        public string Postfix { get; set; }//文件后缀
        /// <summary>
        /// When the key is missing, the list stays null rather than empty, because Json.NET sets
        /// only the properties present in the input.
        /// </summary>
        [JsonProperty("overSpecErrorCode")]
        public List<int> overSpecErrorCode { get; set; }//素材超规格的错误码
        [JsonProperty("mediaExtend")]
        public string mediaExtend { get; set; }//素材的拉伸状态
        [JsonProperty("mediaReserve")]
        public string mediaReserve { get; set; }//单个素材的预留字段

    }
    public class MediaInfoJson
    {
        [JsonProperty("mediaInfo")]
        public MediaInfo mediaInfo { get; set; }
    }
}
