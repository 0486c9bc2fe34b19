/*
 * Wraps a single URL so Json.NET serializes it as an object with the key "url".
 */
using Newtonsoft.Json;

namespace Evtavo.Platform.BLL.Screen.ScreenCtrl.ServerConfig
{
    public class OnlyUrl
    {
        public OnlyUrl(string url)
        {
            this.Url = url;
        }

        [JsonProperty(PropertyName = "url")]
        public string Url { get; set; }
    }
}
