/*
 * Holds seven boolean switches for resolution options mapped from JSON. Six use their property
 * name as the key and one uses a different key. Each is a plain field-backed property that is
 * false until set, and none affects another.
 */
using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace Evtavo.Platform.Configs
{

    /// <summary>
    /// Under Json.NET, DataContract makes serialization opt-in, so only the JsonProperty-tagged
    /// properties are read and written.
    /// </summary>
    [DataContract]
    public class Resolution
    {
        private bool _isSupport;
        [JsonProperty("IsSupport")]
        public bool IsSupport
        {
            get { return _isSupport; }
            set { _isSupport = value; }
        }

        private bool _recommendCustomResolution;
        [JsonProperty("RecommendCustomResolution")]
        public bool RecommendCustomResolution
        {
            get { return _recommendCustomResolution; }
            set { _recommendCustomResolution = value; }
        }

        private bool _recommendCustomResolutionReboot;
        [JsonProperty("RecommendCustomResolutionReboot")]
        public bool RecommendCustomResolutionReboot
        {
            get { return _recommendCustomResolutionReboot; }
            set { _recommendCustomResolutionReboot = value; }
        }

        private bool _resolutionNonList;
        /// <summary>
        /// The JSON key Resolution_Non_List differs from the property name ResolutionNonList, so
        /// code and JSON refer to this flag by different names.
        /// </summary>
        [JsonProperty("Resolution_Non_List")]
        public bool ResolutionNonList
        {
            get { return _resolutionNonList; }
            set { _resolutionNonList = value; }
        }

        private bool _customVideoSourceModeSwitching;
        [JsonProperty("CustomVideoSourceModeSwitching")]
        public bool CustomVideoSourceModeSwitching
        {
            get { return _customVideoSourceModeSwitching; }
            set { _customVideoSourceModeSwitching = value; }
        }


        private bool _customResolution;
        [JsonProperty("CustomResolution")]
        public bool CustomResolution
        {
            get { return _customResolution; }
            set { _customResolution = value; }
        }

        /// <summary>
        /// CustomResolutionV2 is a separate key from CustomResolution, and the class never sets one
        /// from the other, so each must be read on its own.
        /// </summary>
        private bool _customResolutionV2;
        [JsonProperty("CustomResolutionV2")]
        public bool CustomResolutionV2
        {
            get { return _customResolutionV2; }
            set { _customResolutionV2 = value; }
        }
    }
}
