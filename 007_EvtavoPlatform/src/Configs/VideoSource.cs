/*
 * Models video source settings read from JSON. VideoSource holds its own flags plus nested Input
 * and Output objects under the keys Input and Output. Its constructor creates both nested objects,
 * so they exist even when the JSON omits them. HdmiFirst and HdmiScale in Input start true, and
 * every other flag starts false.
 */
using Newtonsoft.Json;

namespace Evtavo.Platform.Configs
{
    using System.Runtime.Serialization;

    [DataContract]
    public class VideoSource
    {
        /// <summary>
        /// Json.NET by default reuses these existing Input and Output instances and fills them, so
        /// keys missing from the JSON keep their defaults, e.g. HdmiFirst stays true.
        /// </summary>
        public VideoSource()
        {
            InputSource = new Input();
            Outputource = new Output();
        }

        private bool _isSupport;
        [JsonProperty("IsSupport")]
        public bool IsSupport
        {
            get { return _isSupport; }
            set { _isSupport = value; }
        }

        private bool _hdmi;
        [JsonProperty("Hdmi")]
        public bool Hdmi
        {
            get { return _hdmi; }
            set { _hdmi = value; }
        }

        private Input _inputSource;
        [JsonProperty("Input")]
        public Input InputSource
        {
            get { return _inputSource; }
            set { _inputSource = value; }
        }

        private Output _outputSource;
        /// <summary>
        /// The property is named Outputource, but it is serialized under the key Output, so the
        /// JSON uses Output.
        /// </summary>
        [JsonProperty("Output")]
        public Output Outputource
        {
            get { return _outputSource; }
            set { _outputSource = value; }
        }

        private bool _videoPolicy;
        [JsonProperty("VideoPolicy")]
        public bool VideoPolicy
        {
            get { return _videoPolicy; }
            set { _videoPolicy = value; }
        }
    }

    [DataContract]
    public class Input
    {

        private bool _isSupport;
        [JsonProperty("IsSupport")]
        public bool IsSupport
        {
            get { return _isSupport; }
            set { _isSupport = value; }
        }

        private bool _hdmi;
        [JsonProperty("Hdmi")]
        public bool Hdmi
        {
            get { return _hdmi; }
            set { _hdmi = value; }
        }


        /// <summary>
        /// This defaults to true, so JSON that omits HdmiFirst leaves it true; the same holds for
        /// HdmiScale below.
        /// </summary>
        private bool _hdmiFirst = true;
        [JsonProperty("HdmiFirst")]
        public bool HdmiFirst
        {
            get { return _hdmiFirst; }
            set { _hdmiFirst = value; }
        }

        private bool _hdmiScale = true;
        [JsonProperty("HdmiScale")]
        public bool HdmiScale
        {
            get { return _hdmiScale; }
            set { _hdmiScale = value; }
        }
    }

    [DataContract]
    public class Output
    {
        private bool _isSupport;
        [JsonProperty("IsSupport")]
        public bool IsSupport
        {
            get { return _isSupport; }
            set { _isSupport = value; }
        }

        private bool _hdmiToLvds;
        [JsonProperty("HdmiToLvds")]
        public bool HdmiToLvds
        {
            get { return _hdmiToLvds; }
            set { _hdmiToLvds = value; }
        }
    }
}
