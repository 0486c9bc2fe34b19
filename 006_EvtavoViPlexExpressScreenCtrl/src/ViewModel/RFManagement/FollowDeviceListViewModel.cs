/*
 * Builds the list of follower devices for one selected screen's RF group. When the view loads, it
 * takes a group id from the first selected screen, filters the shared screen list to the other
 * screens in that group, and asks each logged-in, RF-capable one for its RF info. Each successful
 * reply adds a row for every LORA_SYNC task that reports an enabled follower in the same group.
 * Errors and non-matching replies only clear the busy flag and may show the empty state. The
 * static screen lists must be filled before Loaded fires.
 */
using Microsoft.Practices.Composite.Presentation.Commands;
using Evtavo.Platform;
using Evtavo.Platform.BLL.Screen;
using Evtavo.Platform.BLL.Screen.ScreenCtrl.RFManager;
using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Platform.DAL.Player.Access.RF;
using Evtavo.Platform.DAL.Player.Access.Session;
using Evtavo.Platform.Enums;
using Evtavo.Platform.Global;
using Evtavo.Platform.JsonConvert;
using Evtavo.Platform.ViewModel;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Evtavo.ViPlex.Express.ScreenCtrl.Control.RFManagement;

namespace Evtavo.ViPlex.Express.ScreenCtrl.ViewModel.RFManagement
{
    public class FollowDeviceListViewModel : ViewModelBase
    {
        /// <summary>
        /// Static, so all instances share it and its contents outlive any one window; OnLoaded does
        /// nothing while it is empty.
        /// </summary>
        public static ObservableCollection<ScreenProtoModel> ScreenList =
            new ObservableCollection<ScreenProtoModel>();

        /// <summary>
        /// Only element 0 is read: it supplies the group id and is excluded from the results.
        /// </summary>
        public static ObservableCollection<ScreenProtoModel> SelectScreenList =
            new ObservableCollection<ScreenProtoModel>();

        RFManagerBLL _rfManagerBLL = new RFManagerBLL();
        /// <summary>
        /// Candidate screens chosen in OnLoaded. The reply callbacks search it by Sn, so it must
        /// keep those screens until the replies arrive.
        /// </summary>
        private List<ScreenProtoModel> filter;
        /// <summary>
        /// Set from the first comma-separated field of the selected screen's RFInfo. Replies must
        /// carry exactly this GroupID to be listed.
        /// </summary>
        private string _groupId = "";
        private bool _hasAllContent;

        public FollowDeviceListViewModel()
        {
            // Both commands can always execute.
            CloseCommand = new DelegateCommand<object>(OnCloseCommand, arg => true);
            Loaded = new DelegateCommand<object>(OnLoaded, arg => true);
            FollowDeviceList = new ObservableCollection<FollowDeviceInfo>();
            filter = new List<ScreenProtoModel>();
        }

        public bool HasAllContent
        {
            get { return _hasAllContent; }
            set
            {
                SetProperty(ref _hasAllContent, value, () => this.HasAllContent);
            }
        }
        private bool _hasGrid;

        public bool HasGrid
        {
            get { return _hasGrid; }
            set
            {
                SetProperty(ref _hasGrid, value, () => this.HasGrid);
            }
        }

        public ICommand CloseCommand
        {
            get;
            set;
        }

        /// <summary>
        /// The command parameter is expected to be the window; a null parameter closes nothing.
        /// </summary>
        public void OnCloseCommand(object obj)
        {
            if (obj != null)
            {
                Window win = (Window)obj;
                win.Close();
            }
        }

        ObservableCollection<FollowDeviceInfo> _followDeviceList;

        public ObservableCollection<FollowDeviceInfo> FollowDeviceList
        {
            get { return _followDeviceList; }
            set
            {
                SetProperty(ref _followDeviceList, value, () => this.FollowDeviceList);
            }
        }
        public ICommand Loaded
        {
            get;
            set;
        }
        FollowDeviceListView _viewWin;

        /// <summary>
        /// All three guards must pass or the view stays untouched. A non-null parameter that is not
        /// a FollowDeviceListView leaves _viewWin null without stopping the rest.
        /// </summary>
        public void OnLoaded(object obj)
        {
            if (obj != null && ScreenList.Count > 0 && SelectScreenList.Count > 0)
            {
                _viewWin = obj as FollowDeviceListView;
                // Example: RFInfo "G7,..." gives group id "G7". An RFInfo with no comma gives the
                // whole string.
                _groupId = SelectScreenList[0].RFInfo.Split(',')[0];
                // This is a prefix match on each RFInfo, and it skips screens whose RFInfo is
                // null. The selected screen itself is left out by Sn.
                filter = ScreenList.Where(o => o.RFInfo?.StartsWith(_groupId) == true && o.Sn != SelectScreenList[0].Sn).ToList();
                if (filter.Count > 0)
                {
                    foreach (ScreenProtoModel spm in filter)
                    {
                        // Screens not in LOGIN state get no request, and their busy flag is left
                        // unchanged.
                        if (spm.State == ScreenStateEnum.LOGIN)
                        {
                            // IsDoingVb marks the screen as busy while its RF info request is
                            // pending. It is cleared here when no request is sent, and in
                            // onGetSuccess or onGetError when one completes.
                            spm.IsDoingVb = true;
                            // A screen with no config entry gets no request, just like a screen
                            // whose config says RF is unsupported.
                            var item = ConfigFileManager.SFConfigs.SFConfigItemList.FirstOrDefault(x => x.Sn == spm.Sn);
                            if (item != null)
                            {
                                if (item.SFConfig.ConfigInfo.RFManage.IsSupport)
                                {
                                    // The result arrives later through one of the two callbacks,
                                    // which find the screen again by its Sn in filter.
                                    _rfManagerBLL.GetRFInfo(spm.Sn, onGetSuccess, onGetError);
                                }
                                else
                                {
                                    spm.IsDoingVb = false;
                                }
                            }
                            else
                            {
                                spm.IsDoingVb = false;
                            }

                        }

                    }
                }
                else
                {
                    // The empty state is shown here only when no candidate exists. If there are
                    // candidates but none is sent a request, nothing is displayed.
                    DisPlay(0);
                }

            }
        }

        /// <summary>
        /// Clears the busy flag of the failed screen. It shows the empty state only if no earlier
        /// reply has added a row.
        /// </summary>
        private void onGetError(ResultInfo<RequestData> obj)
        {
            foreach (var item in filter)
            {
                if (item.Sn == obj.Sn)
                {
                    item.IsDoingVb = false;
                }
            }
            if (FollowDeviceList.Count == 0)
            {
                DisPlay(0);
            }
        }

        /// <summary>
        /// Finds the replying screen in filter and clears both of its flags. It then scans every
        /// task in the reply, since only LORA_SYNC tasks are considered.
        /// </summary>
        private void onGetSuccess(ResultInfo<RequestData> obj)
        {
            // The counter is local to this call, so Num numbers rows from 1 within each reply, not
            // across the whole list.
            int i = 0;
            foreach (var item in filter)
            {
                if (item.Sn == obj.Sn)
                {
                    item.IsRedoVb = false;
                    item.IsDoingVb = false;
                    foreach (var itemTask in obj.t.TaskArray)
                    {
                        if (itemTask.Type == "LORA_SYNC")
                        {
                            RFManageInfo rf = new RFManageInfo();

                            // If Data is not a JObject, rf keeps the default-constructed instance
                            // and is tested as is.
                            if (itemTask.Data is JObject)
                            {
                                JObject obj1 = (JObject)itemTask.Data;
                                string str = obj1.ToString();
                                rf = iJsonConvert.DeserializeObject<RFManageInfo>(str);
                            }


                            // A row is added only when all three hold: RF is enabled, GroupID
                            // equals _groupId exactly, and the mode is Follow.
                            if (rf.Enable && rf.GroupID == _groupId && rf.Mode == RFModel.Follow)
                            {
                                FollowDeviceList.Add(new FollowDeviceInfo()
                                {
                                    Num = ++i,
                                    Sn = item.Sn,
                                    DeviceName = item.Alias,
                                    LoarStatusImg = GetLoraStatusImg(rf.SyncStatus.Status),
                                    LoarStatusTip = GetLoraStatusTip(rf.SyncStatus.Status)
                                });

                                // Called after each added row, so the view shows the grid state
                                // once at least one follower is found.
                                DisPlay(1);

                            }
                            else
                            {
                                // A LORA_SYNC task that does not qualify switches the view to the
                                // empty state only while no rows have been added.
                                if (FollowDeviceList.Count == 0)
                                {
                                    DisPlay(0);
                                }
                            }
                        }

                    }
                }
            }
        }

        /// <summary>
        /// The update is posted to the application dispatcher, so the flags change on the UI thread
        /// whichever thread calls this. Flag 1 leaves HasGrid false and HasAllContent true. Flag 0
        /// leaves HasAllContent false and HasGrid true. Any other value leaves both true.
        /// </summary>
        private void DisPlay(int flag)
        {
            Application.Current.Dispatcher.InvokeAsync(() =>
            {
                // Both flags are reset first so each call fully replaces the previous state.
                HasGrid = true;
                HasAllContent = true;

                switch (flag)
                {
                    case 1:
                        HasGrid = false;
                        break;
                    case 0:
                        HasAllContent = false;
                        break;
                }
            });


        }

        /// <summary>
        /// Maps sync status 1 to 3 to a pack URI for the status icon. Any other status gives an
        /// empty path.
        /// </summary>
        private string GetLoraStatusImg(long state)
        {
            switch (state)
            {
                case 1:
                    return "/Evtavo.ViPlex.Express.Views;component/Themes/Images/Buttons/btn_Tip1.png";
                case 2:
                    return "/Evtavo.ViPlex.Express.Views;component/Themes/Images/Buttons/btn_Tip2.png";
                case 3:
                    return "/Evtavo.ViPlex.Express.Views;component/Themes/Images/Buttons/btn_Tip3.png";
                default:
                    return "";
            }
        }


        /// <summary>
        /// Same status codes as GetLoraStatusImg, mapped to localized tooltip text from the
        /// resource dictionary. Unknown codes give an empty string.
        /// </summary>
        public string GetLoraStatusTip(long state)
        {
            switch (state)
            {
                case 1:
                    return ResourceDictionaryManager.GetResource("SyncStatusTip1");
                case 2:
                    return ResourceDictionaryManager.GetResource("SyncStatusTip2");
                case 3:
                    return ResourceDictionaryManager.GetResource("SyncStatusTip3");
                default:
                    return "";
            }
        }

    }

    /// <summary>
    /// One row of the follower list. Each setter goes through SetProperty so the bound view is
    /// notified of changes.
    /// </summary>
    public class FollowDeviceInfo : ViewModelBase
    {
        int _num;

        public int Num
        {
            get { return _num; }
            set { SetProperty(ref _num, value, () => this.Num); }
        }
        string _sn;

        public string Sn
        {
            get { return _sn; }
            set { SetProperty(ref _sn, value, () => this.Sn); }
        }
        string _deviceName;

        public string DeviceName
        {
            get { return _deviceName; }
            set { SetProperty(ref _deviceName, value, () => this.DeviceName); }
        }
        string _loarStatusImg;

        public string LoarStatusImg
        {
            get { return _loarStatusImg; }
            set { SetProperty(ref _loarStatusImg, value, () => this.LoarStatusImg); }
        }
        string _loarStatusTip;

        public string LoarStatusTip
        {
            get { return _loarStatusTip; }
            set { SetProperty(ref _loarStatusTip, value, () => this.LoarStatusTip); }
        }
    }
}
