/*
 * Newtonsoft JSON shapes for power status. CurrentStatusInfo names a port and connection index and
 * lists the updated power-index states. PowerIndexStatesModel is one such entry, with an index, an
 * integer status and a type string, and SolidPowerModel pairs a source with a list of these
 * entries.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Evtavo.Platform.DAL.Player.Access.Power
{
    public class CurrentStatusInfo
    {
        [JsonProperty("portIndex")]
        public int PortIndex
        {
            set;
            get;
        }

        [JsonProperty("connectIndex")]
        public int ConnectIndex
        {
            set;
            get;
        }

        /// <summary>
        /// Not initialized, so it stays null unless the JSON supplies it.
        /// </summary>
        [JsonProperty("updatePowerIndexStates")]
        public List<PowerIndexStatesModel> UpdatePowerIndexStates
        {
            set;
            get;
        }
    }

    /// <summary>
    /// The C# property names are lower-case, but JsonProperty fixes the keys regardless.
    /// </summary>
    public class PowerIndexStatesModel
    {
        [JsonProperty("powerIndex")]
        public int powerIndex
        {
            set;
            get;
        }

        [JsonProperty("status")]
        public int status
        {
            set;
            get;
        }

        [JsonProperty("type")]
        public string type
        {
            set;
            get;
        }
    }

    public class SolidPowerModel
    {
        [JsonProperty("source")]
        public Access.Source Source
        {
            get;
            set;
        }

        /// <summary>
        /// Also left uninitialized, so it is null when "data" is absent.
        /// </summary>
        [JsonProperty("data")]
        public List<PowerIndexStatesModel> Data
        {
            get;
            set;
        }
    }

}
