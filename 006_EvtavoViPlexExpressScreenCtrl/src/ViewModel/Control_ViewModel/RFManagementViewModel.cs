/*
 * Reads and sets one terminal's RF settings and opens the list of its followers. Read-back takes
 * the data of the first task in the reply, deserializes it into a new RFManageInfo and swaps it
 * in. Apply sends the current RFInfo through RFManagerBLL. Both block on their callbacks through
 * WaitForFlag.
 */
using Evtavo.Platform.BLL.Screen;
using Evtavo.Platform.BLL.Screen.ScreenCtrl.RFManager;
using Evtavo.Platform.DAL.Player.Access.RF;
using Evtavo.Platform.Helper;
using Evtavo.Platform.JsonConvert;
using Evtavo.ViPlex.Express.ScreenCtrl.Control.RFManagement;
using Evtavo.ViPlex.Express.ScreenCtrl.ViewModel;
using Evtavo.ViPlex.Express.ScreenCtrl.ViewModel.RFManagement;
using Microsoft.Practices.Composite.Presentation.Commands;
using Newtonsoft.Json.Linq;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;

namespace Evtavo.ViPlex.Express.ViewModel
{
    /// <summary>
    /// RF (LoRa) page (navigator Tag 15): the selected terminal's RF settings (on/off, master or
    /// follower, address, channel, group), read back and set through RFManagerBLL; its followers
    /// in FollowDeviceListView.
    /// </summary>
    public class RFManagementViewModel : ScreenCtrlViewModelBase
    {
        private readonly RFManagerBLL _bll = new RFManagerBLL();
        private RFManageInfo _rfInfo = new RFManageInfo();

        public RFManagementViewModel()
        {
            ReadBackDelegate = sn =>
            {
                var read = WaitForFlag.WaitFor<RFManageInfo>(cb => _bll.GetRFInfo(sn, r =>
                {
                    // A reply with no tasks, or whose first task's data is not a JSON object,
                    // counts as a failed read-back and leaves RFInfo as it was.
                    var data = r.t?.TaskArray?.FirstOrDefault()?.Data as JObject;
                    cb(data != null ? iJsonConvert.DeserializeObject<RFManageInfo>(data.ToString()) : null);
                }, e => cb(null)));
                if (read == null)
                    return false;
                RFInfo = read;
                return true;
            };
            ApplyDelegate = sn => WaitForFlag.WaitFor<bool>(cb => _bll.SetRFInfo(sn, RFInfo, (success, r) => cb(success)));
        }

        public RFManageInfo RFInfo
        {
            get { return _rfInfo; }
            set
            {
                SetProperty(ref _rfInfo, value, "RFInfo");
                // Any later edit to a field of the object set here enables Apply. Each object
                // assigned gets its own handler.
                value.PropertyChanged += (s, e) => ApplyIsEnabled = true;
            }
        }

        /// <summary>
        /// Shows the terminals that follow the selected one (same RF group).
        /// </summary>
        public ICommand FollowDeviceCommand
        {
            get { return new DelegateCommand<object>(OnFollowDevice, arg => SelectScreenList?.Count == 1); }
        }

        private void OnFollowDevice(object obj)
        {
            // The follower window reads static properties, so they are filled before the window is
            // built. The selection is copied into a new collection.
            FollowDeviceListViewModel.ScreenList = ScreenProtoStore.GetInstance().Screenlist;
            FollowDeviceListViewModel.SelectScreenList = new ObservableCollection<ScreenProtoModel>(SelectScreenList);
            var window = new FollowDeviceListView();
            ((FollowDeviceListViewModel)window.DataContext).OnLoaded(window);
            window.ShowDialog();
        }
    }
}
