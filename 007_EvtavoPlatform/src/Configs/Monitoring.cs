/*
 * Holds five boolean switches mapped to the JSON keys IsSupport, ClearMedia, Memory, CPU and
 * AmbientBrightness. All of them default to false, and the class only stores them, with no checks
 * between them.
 */
using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace Evtavo.Platform.Configs
{
    /// <summary>
    /// 监控
    /// </summary>
    [DataContract]
    public class Monitoring
    {

        private bool _isSupport;
        [JsonProperty("IsSupport")]
        public bool IsSupport
        {
            get { return _isSupport; }
            set { _isSupport = value; }
        }

        private bool _clearMedia;
        [JsonProperty("ClearMedia")]
        public bool ClearMedia
        {
            get { return _clearMedia; }
            set { _clearMedia = value; }
        }


        private bool _memory;

        [JsonProperty("Memory")]
        public bool Memory
        {
            get { return _memory; }
            set { _memory = value; }
        }


        private bool _cpu;

        [JsonProperty("CPU")]
        public bool CPU
        {
            get { return _cpu; }
            set { _cpu = value; }
        }

        private bool _ambientBrightness;
        [JsonProperty("AmbientBrightness")]
        public bool AmbientBrightness
        {
            get { return _ambientBrightness; }
            set { _ambientBrightness = value; }
        }
    }
}
