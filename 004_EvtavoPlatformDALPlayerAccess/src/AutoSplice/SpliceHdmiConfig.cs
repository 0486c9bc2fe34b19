/*
 * Maps a JSON or data-contract payload that nests an HDMI auto-splice setting, a maximum count,
 * inside a wrapper object. Both setters assign through the base class's SetProperty instead of
 * writing the field directly.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Evtavo.Platform.ViewModel;

namespace Evtavo.Platform.DAL.Player.Access.AutoSplice
{
    /// <summary>
    /// SpliceHdmiConfig
    /// </summary>
    [DataContract]
    public class SpliceHdmiConfig : ViewModelBase
    {
        private AutospliceHdmiConfig _autospliceHdmiConfig;
        /// <summary>
        /// The DataMember and JsonProperty names must match so that either serializer reads and
        /// writes the same key.
        /// </summary>
        [DataMember(Name = ("autospliceHdmiConfig"))]
        [JsonProperty("autospliceHdmiConfig")]
        public AutospliceHdmiConfig AutospliceHdmiConfig
        {
            get { return _autospliceHdmiConfig; }
            set { SetProperty(ref _autospliceHdmiConfig, value);}
        }
    }
    /// <summary>
    /// AutospliceHdmiConfig
    /// </summary>
    [DataContract]
    public class AutospliceHdmiConfig : ViewModelBase
    {
        private int _maxNum;

        /// <summary>
        /// If the payload has no "maxNum" key, MaxNum keeps its default of 0.
        /// </summary>
        [DataMember(Name = ("maxNum"))]
        [JsonProperty("maxNum")]
        public int MaxNum
        {
            get
            {
                return _maxNum;
            }
            set
            {
                SetProperty(ref _maxNum, value);
            }
        }
    }
}
