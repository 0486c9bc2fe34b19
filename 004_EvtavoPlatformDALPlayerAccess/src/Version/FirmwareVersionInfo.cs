/*
 * Data contracts for firmware and device version data read from a terminal reply, plus a table of
 * package name strings. Each DataMember Name is the key used in the data, and it can differ from
 * the property name.
 */
using System;
using System.Runtime.Serialization;

namespace Evtavo.Platform.DAL.Player.Access.Version
{
    [DataContract()]
    public class FirmwareVersionInfo
    {
        [DataMember(Name = "fpga")]
        public string FpgaVersion
        {
            get { return _fpgaVersion; }
            set { _fpgaVersion = value; }
        }

        /// <summary>
        /// SystemVersion is bound to the model key, not to a key named after the property.
        /// </summary>
        [DataMember(Name = "model")]
        public string SystemVersion
        {
            get { return _systemVersion; }
            set { _systemVersion = value; }
        }
        
        [DataMember(Name = "mainVersion")]
        public string TerminalMainVersion
        {
            get { return _terminalMainVersion; }
            set { _terminalMainVersion = value; }
        }

        [DataMember(Name = "productName")]
        public string ProductName
        {
            get { return _productName; }
            set { _productName = value; }
        }



        [DataMember(Name = "aliasName")]
        public string AliasName
        {
            get { return _aliasName; }
            set { _aliasName = value; }
        }


        [DataMember(Name = "registerAddress")]
        public string RegisterAddress
        {
            get { return _registerAddress; }
            set { _registerAddress = value; }
        }


        /// <summary>
        /// These three are auto-properties with no backing field, while the others use the private
        /// fields at the end of the class. Both kinds are bound through their DataMember names.
        /// </summary>
        [DataMember(Name = "androidVersion")]
        public string AndroidVersion { get; set; }

        [DataMember(Name = "mcuVersion")]
        public string McuVersion { get; set; }

        [DataMember(Name = "wlanMac")]
        public string WlanMac { get; set; }

        [DataMember(Name = "mac")]
        public string Mac
        {
            get { return _mac; }
            set { _mac = value; }
        }

        [DataMember(Name = "sn")]
        public string SN
        {
            get;
            set;
        }

        public FirmwareVersionInfo()
        {
        }

        private string _fpgaVersion;
        private string _systemVersion;
        private string _terminalMainVersion;
        private string _productName;
        private string _aliasName;
        private string _registerAddress;
        private string _mac;
    }

    /// <summary>
    /// Package name strings for terminal services. The fields are static but neither readonly nor
    /// const, so any code can reassign them for the whole process.
    /// </summary>
    public static class PackageName
    {
        public static string SystemSetting = "nova.priv.terminal.syssetting";
        public static string ScreenService = "nova.priv.terminal.screen";
        public static string HwService = "nova.priv.terminal.hw";
        public static string PlayerService = "nova.priv.terminal.player";
        public static string TraceService = "nova.priv.terminal.trace";
    }
}
