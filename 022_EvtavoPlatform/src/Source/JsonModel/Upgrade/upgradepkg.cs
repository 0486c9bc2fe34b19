using Newtonsoft.Json;
using System.Collections.Generic;

/**
 * Json model in upgrade
 */
namespace Evtavo.Platform.Source.JsonModel.Upgrade
{
    /// <summary>
    /// 升级包的信息
    /// </summary>
    public class PkgVersionInfoModel
    {
        /// <summary>
        /// 总的产品能号
        /// </summary>
        private string pkgVersion;

        /// <summary>
        /// 总升级包的大小
        /// </summary>
        private long size;

        /// <summary>
        /// Holds the sub-package entries read from "packages"; it stays null when the JSON has no
        /// such key, so callers must check before iterating.
        /// </summary>
        private List<PackageModel> package;

        /// <summary>
        /// 总升级包的的版本
        /// </summary>
        [JsonProperty("version")]
        public string PkgVersion { get => pkgVersion; set => pkgVersion = value; }

        /// <summary>
        /// 总升级包的大小
        /// </summary>
        [JsonProperty("totalSize")]
        public long Size { get => size; set => size = value; }

        /// <summary>
        /// 可以被支持的产品列表
        /// </summary>
        [JsonProperty("commonSupportedProducts")]
        public List<string> CommonSupportProducts { get; set; }

        /// <summary>
        /// 子升级包的信息
        /// </summary>

        [JsonProperty("packages")]
        public List<PackageModel> Package { get => package; set => package = value; }
    }

    /// <summary>
    /// One sub-package entry; only its update type is read from the JSON, and any other keys are
    /// ignored.
    /// </summary>
    public class PackageModel
    {
        /// <summary>
        /// restore, full, patch的几种类型
        /// </summary>
        private string type;

        /// <summary>
        /// Kept as a plain string, so a value other than restore, full or patch still deserializes
        /// without error.
        /// </summary>
        [JsonProperty("type")]
        public string Type { get => type; set => type = value; }
    }
}
