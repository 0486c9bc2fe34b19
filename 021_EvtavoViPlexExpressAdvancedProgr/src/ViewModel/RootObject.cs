/*
 * Defines the object shape of the device-information JSON that is read into a RootObject. The root
 * holds a list of Items; each Item groups models into TU and TB families, and each family maps
 * named models to a shared set of Properties. Every member is bound to its JSON key by
 * JsonProperty.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Evtavo.ViPlex.Express.AdvancedProgram.ViewModel
{
    public  class Item
    {
        [JsonProperty("TU")]
        public TUModel TU { get; set; }
        [JsonProperty("TB")]
        public TBModel TB { get; set; }
    }

    public class TUModel
    {
        [JsonProperty("TU20")]
        public Properties TU20 { get; set; }

        [JsonProperty("TU20Pro")]
        public Properties TU20Pro { get; set; }
    }

    public class TBModel
    {
        [JsonProperty("TB40")]
        public Properties TB40 { get; set; }

        [JsonProperty("TB60")]
        public Properties TB60 { get; set; }
    }

    /// <summary>
    /// With Newtonsoft, a key absent from the JSON leaves the default: null for the string members
    /// and 0 for MAXWIDTH, MAXHEIGHT and QT.
    /// </summary>
    public class Properties
    {
        [JsonProperty("FW")]
        public string FW { get; set; }
        [JsonProperty("MAXWIDTH")]
        public int MAXWIDTH { get; set; }
        [JsonProperty("MAXHEIGHT")]
        public int MAXHEIGHT { get; set; }
        [JsonProperty("RL")]
        public string RL { get; set; }
        [JsonProperty("HDDJ")]
        public string HDDJ { get; set; }
        [JsonProperty("QT")]
        public int QT { get; set; }
        [JsonProperty("TXJK")]
        public string TXJK { get; set; }
    }


    public class RootObject
    {
        [JsonProperty("Items")]
        public List<Item> Items { get; set; }
    }
}
