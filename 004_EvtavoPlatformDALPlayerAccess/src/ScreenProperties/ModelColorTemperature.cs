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

        /// <summary>
        /// The value as text (callers read the temperature with Convert.ToInt32(t.ToString())).
        /// </summary>
        public override string ToString()
        {
            return Value.ToString();
        }
    }
}
