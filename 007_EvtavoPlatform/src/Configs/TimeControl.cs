/*
 * Holds six boolean switches mapped to the JSON keys IsSupport, Manual, NTP, Lora, GPS and
 * DayLightOffset. Four are field-backed and two are auto-properties, and all are false until set.
 */
using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace Evtavo.Platform.Configs
{
    /// <summary>
    /// Under Json.NET, DataContract makes serialization opt-in, so only the JsonProperty-tagged
    /// properties are read and written.
    /// </summary>
    [DataContract]
    public class TimeControl
    {

        private bool _isSupport;
        [JsonProperty("IsSupport")]
        public bool IsSupport
        {
            get { return _isSupport; }
            set { _isSupport = value; }
        }


        private bool _manual;
        [JsonProperty("Manual")]
        public bool Manual
        {
            get { return _manual; }
            set { _manual = value; }
        }

        private bool _ntp;

        [JsonProperty("NTP")]
        public bool NTP
        {
            get { return _ntp; }
            set { _ntp = value; }
        }

        private bool _lora;
        [JsonProperty("Lora")]
        public bool Lora
        {
            get { return _lora; }
            set { _lora = value; }
        }

        [JsonProperty("GPS")]
        public bool GPS
        {
            get;
            set;
        }

        [JsonProperty("DayLightOffset")]
        public bool DayLightOffset
        {
            get;
            set;
        }
    }
}
