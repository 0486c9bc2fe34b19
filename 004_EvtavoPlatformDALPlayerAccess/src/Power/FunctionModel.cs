/*
 * Serializable model that pairs a Source category, read and written as JSON "source", with a list
 * of CurrentStatusInfo entries read and written as "current_status_info".
 */
using Evtavo.Platform.DAL.Player.Access.Common;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Evtavo.Platform.DAL.Player.Access.Power
{
    public class FunctionModel
    {
        /// <summary>
        /// 功能类别
        /// </summary>
        private Source _source;

        /// <summary>
        /// Explicit property over the private field, so the field and the JSON value stay the same.
        /// </summary>
        [JsonProperty("source")]
        public Source Source
        {
            get { return _source; }
            set { _source = value; }
        }

        /// <summary>
        /// 具体的功能数据
        /// </summary>
        [JsonProperty("current_status_info")]
        public List<CurrentStatusInfo> Data { get; set; }


    }
}
