/*
 * Shows each app's network permission for one terminal. The read-back delegate fetches the list by
 * Sn from FireWallBLL, publishes it as SoftwareList, and hooks every item so that any edit enables
 * Apply. The apply delegate sends the whole current list back and counts a return of 1 as success.
 */
using Evtavo.Platform.Model.Bll.FireWall;
using Evtavo.Platform.Model.Data;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Evtavo.ViPlex.Express.ScreenCtrl.ViewModel.FireWall
{
    /// <summary>
    /// Firewall window (NavigatorEnum.FireWall): the network permission of each app on the
    /// selected terminal, read back and set through FireWallBLL.
    /// </summary>
    public class FireWallViewModel : ScreenCtrlViewModelBase
    {
        private ObservableCollection<SoftwareVersionInfoData> _softwareList = new ObservableCollection<SoftwareVersionInfoData>();

        public FireWallViewModel()
        {
            ReadBackDelegate = sn =>
            {
                List<SoftwareVersionInfoData> list = FireWallBLL.GetInstance().GetSoftwareVersionInfoDataList(sn);
                // A null list counts as a failed read and leaves the previous SoftwareList in
                // place.
                if (list == null)
                    return false;
                SoftwareList = new ObservableCollection<SoftwareVersionInfoData>(list);
                // Handlers go on the items of each new read, so a change to any property of any
                // item turns ApplyIsEnabled on.
                foreach (var item in list)
                    item.PropertyChanged += (s, e) => ApplyIsEnabled = true;
                return true;
            };
            ApplyDelegate = sn => FireWallBLL.GetInstance().SetUserInfoDataList(sn, SoftwareList.ToList()) == 1;
        }

        public ObservableCollection<SoftwareVersionInfoData> SoftwareList
        {
            get { return _softwareList; }
            set { SetProperty(ref _softwareList, value, "SoftwareList"); }
        }
    }
}
