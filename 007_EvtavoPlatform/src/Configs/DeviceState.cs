/*
 * Carries one flag, read from the JSON key SystemPower, false by default.
 */
using Newtonsoft.Json;

namespace Evtavo.Platform.Configs
{
    public class DeviceState
    {
        [JsonProperty("SystemPower")]
        public bool SystemPower
        {
            get;
            set;
        }
    }
}
