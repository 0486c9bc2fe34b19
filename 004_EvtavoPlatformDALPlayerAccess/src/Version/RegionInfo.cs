using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace Evtavo.Platform.DAL.Player.Access.Version
{
    /// <summary>
    /// RegionInfo
    /// </summary>
    [DataContract]
    public class RegionInfo
    {
        /// <summary>
        /// region
        /// </summary>
        [DataMember(Name = ("region"))]
        [JsonProperty("region")]
        public string Region { get; set; }
    }
}
