using System.Runtime.Serialization;

namespace Evtavo.Platform.DAL.Player.Access.ScreenProperties
{
    /// <summary>
    /// Maps Value to the JSON key "colorTemperature".
    /// </summary>
    [DataContract]
    public class ModelColorTemperature
    {
        [DataMember(Name = "colorTemperature")]
        public int Value { get; set; }
    }
}
