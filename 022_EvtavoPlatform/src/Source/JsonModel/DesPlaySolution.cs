/*
 * Plain data shape for one play solution: id, name, a layout, a z-order and a background colour
 * string, with no change notification.
 */
using Newtonsoft.Json;
using System.Xml.Serialization;

namespace Evtavo.Platform.Source.JsonModel
{
    public class DesPlaySolution
    {

        [JsonProperty("id")]
        public int Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("layout")]
        public layout layout { get; set; }

        [JsonProperty("zOrder")]
        public int ZOrder { get; set; }

        public string backgroundColor { get; set; }



    }
}
