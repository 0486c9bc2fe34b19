/*
 * Maps the single JSON key IsSupport to a boolean flag that stays false when the key is missing.
 */
using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace Evtavo.Platform.Configs
{
    [DataContract]
    public class Logcat
    {
        private bool _isSupport;
        [JsonProperty("IsSupport")]
        public bool IsSupport
        {
            get { return _isSupport; }
            set { _isSupport = value; }
        }
    }
}
