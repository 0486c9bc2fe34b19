/*
 * Data contracts for the licence and authorization exchange that RFManage runs with a device.
 * LicenceInfo is the payload that DeliveringAuthorizationInfo sends. HardwareInfo is the reply
 * that both DeliveringAuthorizationInfo and GetHardware hand to their success callbacks.
 * AuthorizationManageInfo is the reply of GetAuthorizationInfo. Every property writes through
 * SetProperty from ViewModelBase.
 */
using Evtavo.Platform.ViewModel;
using System.Runtime.Serialization;

namespace Evtavo.Platform.DAL.Player.Access.RF
{
    [DataContract()]
    public class LicenceInfo: ViewModelBase
    {
        private string _licenceinfo;
        /// <summary>
        /// The wire key here is all lower case, "licenceinfo", while AuthorizationManageInfo uses
        /// "licenceInfo". Keep both keys as they stand, because each must match its own message.
        /// </summary>
        [DataMember(Name = "licenceinfo")]
        public string Licenceinfo
        {
            get { return _licenceinfo; }
            set { SetProperty(ref _licenceinfo, value ); }
        }
    }

    [DataContract()]
    public class HardwareInfo: ViewModelBase
    {
        private int _statusCode;
        [DataMember(Name = "statusCode")]
        public int StatusCode
        {
            get { return _statusCode; }
            set { SetProperty(ref _statusCode,value);}
        }
        private string _mac;
        [DataMember(Name = "mac")]
        public string Mac
        {
            get { return _mac; }
            set { SetProperty(ref _mac, value); }
        }
        private string _name;
        [DataMember(Name = "name")]
        public string Name
        {
            get { return _name; }
            set { SetProperty(ref _name, value); }
        }
        private string _sn;
        [DataMember(Name = "sn")]
        public string Sn
        {
            get { return _sn; }
            set { SetProperty(ref _sn, value); }
        }
    }

    [DataContract()]
    public class AuthorizationManageInfo: ViewModelBase
    {
        private int _statusCode;
        [DataMember(Name = "statusCode")]
        public int StatusCode
        {
            get { return _statusCode; }
            set { SetProperty(ref _statusCode, value); }
        }

        private string _licenceInfo;
        [DataMember(Name = "licenceInfo")]
        public string LicenceInfo
        {
            get { return _licenceInfo; }
            set { SetProperty(ref _licenceInfo, value); }
        }
        private bool _overDue;
        [DataMember(Name = "overDue")]
        public bool OverDue
        {
            get { return _overDue; }
            set { SetProperty(ref _overDue,value); }
        }
    }
}
