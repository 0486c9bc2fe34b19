/*
 * JSON shapes for server lists: each entry maps "label" and "node" to a name and URL, grouped by
 * language in the cloud lists or wrapped with a status code in the Care list. The two flags exist
 * only in memory and are never written to or read from the JSON.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Evtavo.Platform.Model.JsonModel.ServerConfig
{
    /// <summary>
    /// 服务器地址（云端列表里的 {"label","node"}）
    /// </summary>
    public class ServerAddress
    {
        /// <summary>
        /// Newtonsoft.Json uses this parameterless constructor when reading entries, so both flags
        /// start false.
        /// </summary>
        public ServerAddress() { }

        /// <summary>
        /// Used for entries built in code; IsNew is not set here and stays false.
        /// </summary>
        public ServerAddress(string name, string url, bool isUserDefined)
        {
            Name = name;
            Url = url;
            IsUserDefined = isUserDefined;
        }

        [JsonProperty("label")]
        public string Name { get; set; }

        [JsonProperty("node")]
        public string Url { get; set; }

        /// <summary>
        /// 用户自定义的服务器
        /// </summary>
        [JsonIgnore]
        public bool IsUserDefined { get; set; }

        /// <summary>
        /// 新服务器（/Rest/bindUrl 回 [10000]）
        /// </summary>
        [JsonIgnore]
        public bool IsNew { get; set; }
    }

    /// <summary>
    /// 云服务器列表（host.json、timehost.json），按语言分组
    /// </summary>
    public class ServerAddressList
    {
        /// <summary>
        /// Each list starts empty, so a language key absent from the JSON leaves an empty list
        /// instead of null.
        /// </summary>
        [JsonProperty("zh-cn")]
        public List<ServerAddress> CnAddressList { get; set; } = new List<ServerAddress>();

        [JsonProperty("en")]
        public List<ServerAddress> EnAddressList { get; set; } = new List<ServerAddress>();

        [JsonProperty("jp")]
        public List<ServerAddress> JPAddressList { get; set; } = new List<ServerAddress>();

        [JsonProperty("kr")]
        public List<ServerAddress> KRAddressList { get; set; } = new List<ServerAddress>();

        [JsonProperty("es")]
        public List<ServerAddress> ESAddressList { get; set; } = new List<ServerAddress>();

        [JsonProperty("fr")]
        public List<ServerAddress> FRAddressList { get; set; } = new List<ServerAddress>();
    }

    /// <summary>
    /// Care服务器列表 {"code":0,"data":[...]}
    /// </summary>
    public class CareServerData
    {
        [JsonProperty("code")]
        public int Code { get; set; }

        [JsonProperty("data")]
        public List<ServerAddress> AddressList { get; set; } = new List<ServerAddress>();
    }
}
