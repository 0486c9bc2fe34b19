/*
 * Holds eight boolean switches mapped to JSON keys of the same names. IsSupport and BootAnimation
 * use explicit backing fields while the other six are auto-properties, which makes no difference
 * when serializing. Every value is false until it is set.
 */
using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace Evtavo.Platform.Configs
{

    /// <summary>
    /// Under Json.NET, DataContract makes serialization opt-in, so only the JsonProperty-tagged
    /// properties, including the auto-properties, are read and written.
    /// </summary>
    [DataContract]
    public class PowerManager
    {
        private bool _isSupport;
        [JsonProperty("IsSupport")]
        public bool IsSupport
        {
            get { return _isSupport; }
            set { _isSupport = value; }
        }

        [JsonProperty("IsSupportProduct")]
        public bool IsSupportProduct
        {
            get;
            set;
        }

        [JsonProperty("RelayPower")]
        public bool RelayPower
        {
            get;
            set;
        }

        [JsonProperty("RelayPowerConfig")]
        public bool RelayPowerConfig
        {
            get;
            set;
        }

        [JsonProperty("SolidPower")]
        public bool SolidPower
        {
            get;
            set;
        }

        [JsonProperty("PowerCustomConfig")]
        public bool PowerCustomConfig
        {
            get;
            set;
        }

        [JsonProperty("FunctionPowerConfig")]
        public bool FunctionPowerConfig
        {
            get;
            set;
        }

        private bool _bootAnimation;
        [JsonProperty("BootAnimation")]
        public bool BootAnimation
        {
            get { return _bootAnimation; }
            set { _bootAnimation = value; }
        }
    }
}
