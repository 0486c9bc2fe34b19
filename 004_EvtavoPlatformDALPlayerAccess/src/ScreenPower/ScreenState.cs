/*
 * Screen power state with OPEN as 0 and CLOSE as 1, which JSON writes and reads by name.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Evtavo.Platform.DAL.Player.Access.ScreenPower
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum ScreenState
    {
        OPEN = 0,
        CLOSE
    }
}
