/*
 * Defines the JSON layout of the USB program command file: a root with a list of programs and a
 * list of terminal accounts. These are plain auto-property classes without the base-class change
 * notification used by the widget models.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Evtavo.Platform.Model.JsonModel.USBProgram
{
    /// <summary>
    /// U盘节目的命令文件（Base64 的 JSON）：导出时写、导入时读，每个节目一项
    /// </summary>
    public class USBProgramJsonModel
    {
        /// <summary>
        /// Both lists start empty, so a new model serialises them as empty arrays rather than null.
        /// </summary>
        [JsonProperty("programInfos")]
        public List<ProgramInfo> ProgramInfos { get; set; } = new List<ProgramInfo>();

        /// <summary>
        /// 可备份/导入节目的终端账户
        /// </summary>
        [JsonProperty("authenticUserInfos")]
        public List<AuthenticUserInfo> AuthenticUserInfos { get; set; } = new List<AuthenticUserInfo>();
    }

    public class AuthenticUserInfo
    {
        [JsonProperty("identifier")]
        public string Identifier { get; set; }

        [JsonProperty("userName")]
        public string UserName { get; set; }

        [JsonProperty("passWord")]
        public string PassWord { get; set; }
    }

    /// <summary>
    /// 一个节目：Url 为 program 下的节目文件夹名，Version 1.x 为节目、2.x 为排程
    /// </summary>
    public class ProgramInfo
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("identifier")]
        public string Identifier { get; set; }

        /// <summary>
        /// IsImport, IsOverride and IsPlay default to false when their keys are missing from the
        /// file.
        /// </summary>
        [JsonProperty("isImport")]
        public bool IsImport { get; set; }

        [JsonProperty("isOverride")]
        public bool IsOverride { get; set; }

        [JsonProperty("isPlay")]
        public bool IsPlay { get; set; }

        /// <summary>
        /// Declared as a long, so values beyond int's range fit.
        /// </summary>
        [JsonProperty("size")]
        public long Size { get; set; }

        [JsonProperty("url")]
        public string Url { get; set; }

        [JsonProperty("thumbnailName")]
        public string ThumbnailName { get; set; }

        [JsonProperty("version")]
        public string Version { get; set; }
    }
}
