/*
 * Holds the planlist, media and plugin paths of a play configuration, mapped by Newtonsoft.Json to
 * the JSON names planlistPath, mediaPath and pluginPath; mediaPath is a list of strings.
 */
namespace Evtavo.Play
{
    using Newtonsoft.Json;
    using System.Collections.Generic;

    public class PlayCoreJsonPath
    {
        private string _planlistPath;
        private List<string> _mediaPath;
        private string _pluginPath;

        [JsonProperty("planlistPath")]
        public string PlanlistPath
        {
            get { return _planlistPath; }
            set { _planlistPath = value; }
        }
        [JsonProperty("mediaPath")]
        public List<string> MediaPath
        {
            get { return _mediaPath; }
            set { _mediaPath = value; }
        }
        [JsonProperty("pluginPath")]
        public string PluginPath
        {
            get { return _pluginPath; }
            set { _pluginPath = value; }
        }
    }
}
