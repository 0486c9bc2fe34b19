/*
 * Newtonsoft JSON model of a device's power relay state, read and written by PowerControl. It
 * holds a Source and a list of PowerItem entries, and each entry pairs a power index with an
 * integer status.
 */
using Evtavo.Platform.DAL.Player.Access.Common;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Evtavo.Platform.DAL.Player.Access.Power
{
    public class PowerLocalModel
    {
        private Source _source;

        [JsonProperty("source")]
        public Source Source
        {
            get
            {
                return this._source;
            }
            set
            {
                this._source = value;
            }
        }

        /// <summary>
        /// Data stays null until deserialization or the setter fills it, so readers must check it
        /// before iterating.
        /// </summary>
        private List<PowerItem> _data;

        [JsonProperty("data")]
        public List<PowerItem> Data
        {
            set
            {
                _data = value;
            }
            get
            {
                return _data;
            }
        }
    }

    public class PowerItem
    {
        /// <summary>
        /// Status and PowerIndex both default to 0 when the JSON omits them.
        /// </summary>
        private int _status = 0;

        [JsonProperty("status")]
        public int Status
        {
            get
            {
                return _status;
            }
            set
            {
                _status = value;
            }
        }

        private int _powerIndex = 0;

        [JsonProperty("powerIndex")]
        public int PowerIndex
        {
            get
            {
                return _powerIndex;
            }
            set
            {
                _powerIndex = value;
            }
        }
    }
}
