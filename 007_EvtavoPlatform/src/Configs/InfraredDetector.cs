/*
 * Maps two JSON keys, IsSupport and IsSupportProduct, to boolean flags that stay false unless the
 * JSON sets them true.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace Evtavo.Platform.Configs
{
    [DataContract]
    public class InfraredDetector
    {
        [JsonProperty("IsSupport")]
        public bool IsSupport
        {
            get;
            set;
        }


        [JsonProperty("IsSupportProduct")]
        public bool IsSupportProduct
        {
            get;
            set;
        }
    }
}
