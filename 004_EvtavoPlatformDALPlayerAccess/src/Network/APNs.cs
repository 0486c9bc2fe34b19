/*
 * Data contracts for a device's access point name list. APNs wraps the list under the serialized
 * key "APNs", and each ApnInfo holds one entry's carrier, proxy, credentials, MMS, network code,
 * authentication and protocol settings, plus update, user-defined and in-use flags.
 */
using Evtavo.Platform.Model;
using Evtavo.Platform.ViewModel;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Evtavo.Platform.DAL.Player.Access.Network
{
    [DataContractAttribute]
    public class APNs
    {
        /// <summary>
        /// Only the Name value fixes the wire key, so the property itself can be renamed without
        /// changing the serialized form.
        /// </summary>
        [DataMemberAttribute(Name = "APNs")]
        public List<ApnInfo> ApnList { get; set; }
    }

    [DataContractAttribute]
    public class ApnInfo
    {
        [DataMemberAttribute(Name = "isNeedUpdate")]
        public bool IsNeedUpdate { get; set; }

        [DataMemberAttribute(Name = "id")]
        public string Id { get; set; }

        /// <summary>
        /// The wire key "name" maps onto CarrierName.
        /// </summary>
        [DataMemberAttribute(Name = "name")]
        public string CarrierName { get; set; }

        [DataMemberAttribute(Name = "apn")]
        public string Apn { get; set; }

        [DataMemberAttribute(Name = "proxy")]
        public string Proxy { get; set; }

        /// <summary>
        /// Ports are carried as strings, so nothing here checks their format or range.
        /// </summary>
        [DataMemberAttribute(Name = "port")]
        public string Port { get; set; }

        [DataMemberAttribute(Name = "user")]
        public string User { get; set; }

        [DataMemberAttribute(Name = "password")]
        public string Password { get; set; }

        [DataMemberAttribute(Name = "server")]
        public string Server { get; set; }

        [DataMemberAttribute(Name = "mmsc")]
        public string Mmsc { get; set; }

        [DataMemberAttribute(Name = "mmsproxy")]
        public string Mmsproxy { get; set; }

        [DataMemberAttribute(Name = "mmsport")]
        public string MmsPort { get; set; }

        [DataMemberAttribute(Name = "mcc")]
        public string Mcc { get; set; }

        [DataMemberAttribute(Name = "mnc")]
        public string Mnc { get; set; }

        [DataMemberAttribute(Name = "authtype")]
        public string Authtype { get; set; }

        [DataMemberAttribute(Name = "type")]
        public string Type { get; set; }

        [DataMemberAttribute(Name = "protocol")]
        public string Protocol { get; set; }

        /// <summary>
        /// The wire key "roamingProtocol" maps onto ApnroamingProtocol.
        /// </summary>
        [DataMemberAttribute(Name = "roamingProtocol")]
        public string ApnroamingProtocol { get; set; }

        [DataMemberAttribute(Name = "isUserDefined")]
        public bool IsUserDefined { get; set; }

        [DataMemberAttribute(Name = "isUsed")]
        public bool IsUsed { get; set; }
    }
}
