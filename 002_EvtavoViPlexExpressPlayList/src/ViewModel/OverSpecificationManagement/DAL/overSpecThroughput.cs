/*
 * Holds four integer values that Newtonsoft.Json reads and writes under fixed JSON keys; the class
 * has no logic of its own.
 */
using System;
using Newtonsoft.Json;

namespace Evtavo.ViPlex.Express.PlayList.ViewModel.OverSpecificationManagement.DAL
{
    public class overSpecThroughput
    {
        [JsonProperty("pageTotalThroughput")]
        public Int32 pageTotalThroughput { get; set; }
        [JsonProperty("maxThroughput")]
        public Int32 maxThroughput { get; set; }
        [JsonProperty("maxWindowCount")]
        public Int32 maxWindowCount { get; set; }
        /// <summary>
        /// The attribute keeps the JSON key camel-case even though this property's name starts with
        /// a capital letter.
        /// </summary>
        [JsonProperty("actualWindowCount")]
        public Int32 ActualWindowCount { get; set; }
    }
}
