/*
 * Holds two boolean flags mapped from JSON, IsSupport and AutoSplice, both false by default;
 * AutoSplice is written under the camel-case key autoSplice rather than its property name.
 */
using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace Evtavo.Platform.Configs
{
    [DataContract]
    public class ScreenConfig
    {
        private bool _isSupport;
        [JsonProperty("IsSupport")]
        public bool IsSupport
        {
            get { return _isSupport; }
            set { _isSupport = value; }
        }

        private bool _autoSplice;
        [JsonProperty("autoSplice")]
        public bool AutoSplice
        {
            get { return _autoSplice; }
            set { _autoSplice = value; }
        }
    }
}
