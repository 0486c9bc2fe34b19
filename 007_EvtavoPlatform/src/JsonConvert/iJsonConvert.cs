using Newtonsoft.Json;

namespace Evtavo.Platform.JsonConvert
{
    /// <summary>
    /// The program's JSON conversions, over Newtonsoft.Json.
    /// </summary>
    public static class iJsonConvert
    {
        public static string SerializeObject(object value)
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(value);
        }

        public static string SerializeObject(object value, Formatting formatting)
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(value, formatting);
        }

        /// <summary>The form callers write with the Formatting's number (1 = indented).</summary>
        public static string SerializeObject(object value, int formatting)
        {
            return SerializeObject(value, (Formatting)formatting);
        }

        public static T DeserializeObject<T>(string value)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(value);
        }

        public static object DeserializeObject(string value)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject(value);
        }

        /// <summary>A deep copy made through JSON.</summary>
        public static T CopyObject<T>(T value)
        {
            return DeserializeObject<T>(SerializeObject(value));
        }
    }
}
