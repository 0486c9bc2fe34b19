/*
 * Names two modes, MANUALLY (0) and AUTO (1), which JSON writes and reads by name.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Evtavo.Platform.DAL.Player.Access.Common
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum Models
    {
        MANUALLY,
        AUTO
    }
}
