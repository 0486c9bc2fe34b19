/*
 * Data contracts for a hardware monitoring configuration sent for one serial number. HWConfigInfo
 * holds a table of ParameterMonitoringConfig rows, and each row may hold an array of
 * ParameterExtendedConfig entries keyed by receive card id. Only the DataMember-marked properties
 * are serialized, each under the lower-camel name given in its attribute.
 */
using System.Runtime.Serialization;

namespace Evtavo.Platform.DAL.Player.Access.SyveTra.HWConfig
{
    [DataContract]
    public class HWConfigInfo
    {
        [DataMember(Name = "sn")]
        public string SN { get; set; }

        [DataMember(Name = "monitoringType")]
        public byte MonitoringType { get; set; }

        [DataMember(Name = "configTable")]
        public ParameterMonitoringConfig[] ConfigTable { get; set; }
    }

    [DataContract]
    public class ParameterMonitoringConfig
    {
        [DataMember(Name = "configType")]
        public byte ConfigType  { get; set; }

        [DataMember(Name = "monitoringEnable")]
        public bool MonitoringEnable  { get; set; }

        [DataMember(Name = "paramType")]
        public byte ParamType { get; set; }

        [DataMember(Name = "generalParam")]
        public int GeneralParam { get; set; }

        /// <summary>
        /// Holds per-card values keyed by ReceiveCardId; it may be null or empty, and nothing here
        /// checks which.
        /// </summary>
        [DataMember(Name = "advParam")]
        public ParameterExtendedConfig[] AdvParam { get; set; }

        [DataMember(Name = "extendParam")]
        public int ExtendParam { get; set; }
    }

    [DataContract]
    public class ParameterExtendedConfig
    {
        [DataMember(Name = "receiveCardId")]
        public string ReceiveCardId { get; set; }

        [DataMember(Name = "paramContent")]
        public int ParamContent { get; set; }
    }
}
