/*
 * Scale shapes that Json.NET writes and reads by member name, not number.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Evtavo.Platform.Enums.Widget
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum ScaleShape
    {
        RECTANGLE,
        OVAL,
        DIGITAL
    }
}
