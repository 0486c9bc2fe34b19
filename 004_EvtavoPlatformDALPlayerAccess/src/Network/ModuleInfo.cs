/*
 * Data contract describing a module: its IMEI, model, version and whether it supports soft SIM.
 */
using System.Runtime.Serialization;

namespace Evtavo.Platform.DAL.Player.Access.Network
{
    [DataContractAttribute]
    public class ModuleInfo
    {
        [DataMemberAttribute(Name = "imei")]
        public string IMEI { get; set; }

        /// <summary>
        /// The wire key "model" maps onto ModuleType, not onto a property named Model.
        /// </summary>
        [DataMemberAttribute(Name = "model")]
        public string ModuleType { get; set; }

        [DataMemberAttribute(Name = "version")]
        public string Version { get; set; }

        [DataMemberAttribute(Name = "isSupportSoftSim")]
        public bool IsSupportSoftSim { get; set; }

    }
}
