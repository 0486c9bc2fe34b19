/*
 * Groups a test mode with the list of per-function switches that a device test sends.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Evtavo.Platform.DAL.Player.Access.Tester
{
    [DataContract]
    public class Configs
    {
        [DataMember(Name = "testMode")]
        public TestModel TestModel { set; get; }

        /// <summary>
        /// The list starts empty on construction, but the setter may replace it, even with null.
        /// </summary>
        List<FunctionConfig> _configList = new List<FunctionConfig>();
        [DataMember(Name = "configs")]
        public List<FunctionConfig> ConfigList
        {
            get { return _configList; }
            set { _configList = value; }
        }
    }
}
