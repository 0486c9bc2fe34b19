/*
 * Data contract for one package's version entry, as carried in the result list of the
 * GetSoftwareVersion reply. Keys map through the DataMember names.
 */
using System;
using System.Runtime.Serialization;

namespace Evtavo.Platform.DAL.Player.Access.Version
{
    [DataContract()]
    public class SoftwareVersionInfo
    {  
        [DataMember(Name = "label")]
        public string Label { get; set; }

        /// <summary>
        /// A missing networkPermission key leaves this at false, the bool default.
        /// </summary>
        [DataMember(Name = "networkPermission")]
        public bool IsNetWorkPermission { get; set; }

        /// <summary>
        /// Set here (installed, running), not sent by the terminal.
        /// </summary>
        public Evtavo.Platform.Enums.SoftwareStatus Status { get; set; }

        [DataMember(Name= "packageName")]
        public string PackageName
        {
            get { return _packageName; }
            set { _packageName = value; }
        }

        [DataMember(Name = "versionName")]
        public string Version
        {
            get { return _version; }
            set { _version = value; }
        }
        /// <summary>
        /// A numeric version, separate from the versionName text held in Version.
        /// </summary>
        [DataMember(Name = "versionCode")]
        public int VersionCode
        {
            get { return _versionCode; }
            set { _versionCode = value; }
        }

        public SoftwareVersionInfo()
        {

        }

        private string _packageName;
        private string _version;
        private int _versionCode;
    }
}
