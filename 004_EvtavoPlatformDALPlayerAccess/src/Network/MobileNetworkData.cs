/*
 * Small data contracts for mobile network settings: a compatibility result that carries an error
 * description, the flight-mode flag, a log path, and a hardware enable state.
 */
using System.Runtime.Serialization;

namespace Evtavo.Platform.DAL.Player.Access.Network
{
    [DataContractAttribute]
    public class MobileNetworkConfigurationCompatible
    {
        /// <summary>
        /// The wire key is spelled "errorDiscription" and must match that spelling exactly.
        /// </summary>
        [DataMemberAttribute(Name = "errorDiscription")]
        public string ErrorDiscription { get; set; }
    }

    [DataContractAttribute]
    public class FlightMode
    {
        /// <summary>
        /// FlightMode and HardwareState both serialize under the key "enable", each for its own
        /// property.
        /// </summary>
        [DataMemberAttribute(Name = "enable")]
        public bool FlightModeEnable { get; set; }
    }

    [DataContractAttribute]
    public class MobileNetworkLog
    {
        [DataMemberAttribute(Name = "path")]
        public string LogPath { get; set; }
    }

    [DataContractAttribute]
    public class HardwareState
    {
        [DataMemberAttribute(Name = "enable")]
        public bool State { get; set; }
    }
}
