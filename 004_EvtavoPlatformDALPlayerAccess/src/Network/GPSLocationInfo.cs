/*
 * GPS enable flag serialized as "enable". It defaults to false, and its setter goes through
 * ViewModelBase.SetProperty, so any change handling lives in that base class.
 */
using Evtavo.Platform.ViewModel;
using System.Runtime.Serialization;

namespace Evtavo.Platform.DAL.Player.Access.Network
{
    [DataContractAttribute]
    public class GPSLocationInfo : ViewModelBase
    {
        private bool _enable = false;
        [DataMemberAttribute(Name = "enable")]
        public bool Enable
        {
            get
            {
                return _enable;
            }
            set
            {
                this.SetProperty(ref _enable, value, "Enable");
            }
        }
    }
}
