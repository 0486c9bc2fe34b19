/*
 * A view model that reads and changes software and device settings on the selected display
 * terminals. ReadBack reads only the last selected screen, and only when it is logged in. It runs
 * three blocking readers in parallel (ADB state, installed and running apps, 485 port) and then
 * the play-service states, filling the bound properties. Every command funnels into
 * CommonMultiSet. It sends one operation to each logged-in selected screen and keeps a
 * CommonSetResult per serial number in _resultList. It then polls until the OnSuccess, OnFailed or
 * OnInstallResult callbacks, matched by SN, mark every entry complete. After that it shows either
 * a success notice or a failure dialog, and reloads.
 */
using Microsoft.Practices.Composite.Presentation.Commands;
using Evtavo.Platform.BLL.Screen;
using Evtavo.Platform.DAL.Player.Access.AdvancedFeature;
using Evtavo.Platform.DAL.Player.Access.App;
using Evtavo.Platform.DAL.Player.Access.Common;
using CommonSetResult = Evtavo.Platform.DAL.Player.Access.Common.CommonSetResult;
using Evtavo.Platform.DAL.Player.Access.PlaySolution;
using Evtavo.Platform.DAL.Player.Access.Upgrade;
using Evtavo.Platform.DAL.Player.Access.Version;
using Evtavo.Platform.Enums;
using Evtavo.Platform.Global;
using Evtavo.Platform.Helper;
using Evtavo.Platform.Model.Data;
using Evtavo.Platform.ViewModel;
using Evtavo.ViPlex.Express.Views.View;
using Evtavo.ViPlex.Express.Views.ViewModel;
using Evtavo.ViPlex.Express.Views.ViewModel.Model;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using MessageBox = System.Windows.MessageBox;
using System.Collections.ObjectModel;

namespace Evtavo.ViPlex.Express.EmergencyChannel.ViewModel
{
    public class UC_SoftwareManagerViewModel : ViewModelBase
    {
        /// <summary>
        /// Backing list for the bound app grid. It holds the SearchKey-filtered view of
        /// _searchSoftWareInfoList, and the search handler replaces it with a new instance on each
        /// key change.
        /// </summary>
        ObservableCollection<SoftwareVersionInfo> softWareInfoList = new ObservableCollection<SoftwareVersionInfo>();
        public ObservableCollection<SoftwareVersionInfo> SoftWareInfoList
        {
            get
            {
                return softWareInfoList;
            }
            set { SetProperty(ref softWareInfoList, value, "SoftWareInfoList"); }
        }

        /// <summary>
        /// Its PackageName is the target of run, stop and uninstall on every logged-in screen, not
        /// just the one that was read.
        /// </summary>
        private SoftwareVersionInfo _selectedSoftWareInfo = new SoftwareVersionInfo();
        public SoftwareVersionInfo SelectedSoftWareInfo { get { return this._selectedSoftWareInfo; } set { SetProperty(ref this._selectedSoftWareInfo, value, "SelectedSoftWareInfo"); } }

        private Visibility _playServiceVisibility = Visibility.Collapsed;
        public Visibility PlayServiceVisibility { get { return this._playServiceVisibility; } set { SetProperty(ref this._playServiceVisibility, value, "PlayServiceVisibility"); } }

        private string _sn;
        /// <summary>
        /// Each door is recreated at the start of its reader and set from that reader's callbacks,
        /// so the reader's WaitOne blocks its task until the terminal answers.
        /// </summary>
        private ManualResetEvent _readADBDoor;
        private ManualResetEvent _readSoftwareInfoDoor;
        private ManualResetEvent _read485Door;
        private AutoResetEvent getEvt = new AutoResetEvent(false);
        /// <summary>
        /// Replaced at each CommonMultiSet call and shared with the asynchronous callbacks, which
        /// find their entry by SN with First, so an entry must exist before its request is sent.
        /// </summary>
        private List<CommonSetResult> _resultList;
        private bool _isSetSuccess;

        private string _searchKey;
        public string SearchKey
        {
            get { return _searchKey; }
            set { SetProperty(ref _searchKey, value, "SearchKey"); }
        }

        private bool _isADBOpen;
        public bool IsADBOpen { get { return _isADBOpen; } set { SetProperty(ref _isADBOpen, value, "IsADBOpen"); } }

        private bool _isPlayServiceOpen;
        public bool IsPlayServiceOpen { get { return _isPlayServiceOpen; } set { SetProperty(ref _isPlayServiceOpen, value, "IsPlayServiceOpen"); } }

        private ObservableCollection<ScreenProtoModel> _selectScreenList;
        public ObservableCollection<ScreenProtoModel> SelectScreenList
        {
            get { return _selectScreenList; }
            set { SetProperty(ref _selectScreenList, value, "SelectScreenList"); }
        }



        /// <summary>
        /// Full installed-app list of the last read screen, kept unfiltered as the source for
        /// SearchKey filtering.
        /// </summary>
        private List<SoftwareVersionInfo> _searchSoftWareInfoList { get; set; } = new List<SoftwareVersionInfo>();



        private string _filePath;
        public string FilePath
        {
            get { return _filePath; }
            set
            {
                SetProperty(ref _filePath, value, "FilePath");
                // Only an exact empty string disables installing. DataReset sets "" so the button
                // turns off, and picking a file turns it on again.
                IsInstallButtonEnabled = (_filePath == "") ? false : true;
            }
        }



        private string _ADBStateLable;
        public string ADBStateLable { get { return _ADBStateLable; } set { SetProperty(ref _ADBStateLable, value, "ADBStateLable"); } }

        private bool _isInstallAndRun;
        public bool IsInstallAndRun { get { return _isInstallAndRun; } set { SetProperty(ref _isInstallAndRun, value, "IsInstallAndRun"); } }
        private bool _isRunAfterBoot;
        public bool IsRunAfterBoot { get { return _isRunAfterBoot; } set { SetProperty(ref _isRunAfterBoot, value, "IsRunAfterBoot"); } }

        private bool _isInstallButtonEnabled;
        public bool IsInstallButtonEnabled { get { return _isInstallButtonEnabled; } set
            { SetProperty(ref _isInstallButtonEnabled, value, "IsInstallButtonEnabled"); } }


        public UC_SoftwareManagerViewModel()
        {
            // IsADBOpen is still false here, so the label starts as the closed text.
            ADBStateLable = IsADBOpen ? ResourceDictionaryManager.GetResource("EmCh_ADBOpen", null) : ResourceDictionaryManager.GetResource("EmCh_ADBClose", null);
            SelectScreenList = new ObservableCollection<ScreenProtoModel>();
            // Listening to its own notifications drives search filtering, the reload on a new
            // screen list and the ADB label.
            this.PropertyChanged += UC_SoftwareManagerViewModel_PropertyChanged;
            IsRunAfterBoot = false;
        }

        private void UC_SoftwareManagerViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "SearchKey":
                    // Case-insensitive substring match on Label: the key "pl" keeps a label
                    // "MyPlayer". An empty or whitespace key restores the full list.
                    if (string.IsNullOrWhiteSpace(SearchKey))
                        SoftWareInfoList = new ObservableCollection<SoftwareVersionInfo>(_searchSoftWareInfoList);
                    else
                        SoftWareInfoList = new ObservableCollection<SoftwareVersionInfo>(_searchSoftWareInfoList.Where(x => x.Label.ToLower().Contains(SearchKey.ToLower())));
                    break;
                // Fires only when a new collection is assigned. Adding items to the existing
                // collection raises CollectionChanged instead and does not reload.
                case "SelectScreenList":
                    ReadBack(null);
                    break;
                case "IsPlayServiceOpen":
                    break;
                // Keeps the label in step with every change, including the one made by a
                // read-back.
                case "IsADBOpen":
                    ADBStateLable = IsADBOpen ? ResourceDictionaryManager.GetResource("EmCh_ADBOpen", null) : ResourceDictionaryManager.GetResource("EmCh_ADBClose", null);
                    break;
            }

        }

        public ICommand CheckADB
        {
            get
            {
                // The command is created anew on each get, and its can-execute always returns
                // true.
                return new DelegateCommand<object>(OnCheckADB, (arg) => { return true; });
            }
        }

        private void OnCheckADB(object obj)
        {
            // "0", "1" and "2" apply the current bound value of IsADBOpen, IsPlayServiceOpen or
            // Use485 to every logged-in screen. Any other value does nothing.
            if (obj == null) return;
            switch (obj.ToString())
            {
                case "0":
                    CommonMultiSet(EmergencySetTypeEnum.ADB);
                    break;
                case "1":
                    CommonMultiSet(EmergencySetTypeEnum.PlayService);
                    break;
                case "2":
                    CommonMultiSet(EmergencySetTypeEnum.Use485);
                    break;
            }

        }

        public ICommand RestartTerminal
        {
            get
            {
                return new DelegateCommand<object>(OnRestartTerminal, (arg) => { return true; });
            }
        }

        private void OnRestartTerminal(object obj)
        {
            // A reboot that fully succeeds is not followed by a read-back (see the type check
            // after the batch).
            CommonMultiSet(EmergencySetTypeEnum.Reboot);
        }

        public ICommand OpenFileDialog
        {
            get
            {
                return new DelegateCommand<object>(OnOpenFileDialog, (arg) => { return true; });
            }
        }
        private void OnOpenFileDialog(object obj)
        {
            System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog();
            openFileDialog.RestoreDirectory = true;
            // Cancelling leaves FilePath and the install button state unchanged.
            if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                FilePath = openFileDialog.FileName;
            }
        }


        public ICommand InstallSoftWare
        {
            get
            {
                return new DelegateCommand<object>(OnInstallSoftWare, (arg) => { return true; });
            }
        }

        private void OnInstallSoftWare(object obj)
        {
            // Pushes FilePath to each logged-in screen using the current IsInstallAndRun and
            // IsRunAfterBoot choices.
            CommonMultiSet(EmergencySetTypeEnum.Install);
        }

        public ICommand OperateSoftware
        {
            get
            {
                return new DelegateCommand<object>(OnOperateSoftware, (arg) => { return true; });
            }
        }

        private void OnOperateSoftware(object obj)
        {
            // "1" runs, "2" stops and "3" uninstalls SelectedSoftWareInfo's package. Other values
            // do nothing.
            switch (obj.ToString())
            {
                case "1":
                    CommonMultiSet(EmergencySetTypeEnum.RunAPK);
                    break;
                case "2":
                    CommonMultiSet(EmergencySetTypeEnum.StopAPK);
                    break;
                case "3":
                    CommonMultiSet(EmergencySetTypeEnum.Uninstall);
                    break;
            }

        }

        public ICommand GetInfo
        {
            get
            {
                return new DelegateCommand<object>(ReadBack, (arg) => { return true; });
            }
        }

        private void ReadBack(object obj)
        {
            // Only the last selected screen is read. Its states stand for the whole selection in
            // the panel.
            if (SelectScreenList == null || SelectScreenList.Count == 0)
                return;

            if (SelectScreenList.Last().SysScreenState != ScreenStateEnum.LOGIN)
                return;
            // Clears the previous screen's values first, so anything a reader fails to fetch shows
            // as off or empty.
            DataReset();
            WaitingBox.Show(() =>
            {
                // Each task blocks on its own door until its callback fires, and WaitAll returns
                // once all three readers have finished.
                Task.WaitAll(Task.Factory.StartNew(()=> 
                {
                    GetADBState(SelectScreenList.Last());
                }),
                Task.Factory.StartNew(() =>
                {
                    GetSoftwareInfo(SelectScreenList.Last().Sn);
                }),
                Task.Factory.StartNew(() =>
                {
                    GetEnable485Occupied(SelectScreenList.Last().Sn);
                })
                );

                // Read after the other three; this call waits itself through the Flag counter
                // rather than a door.
                PlayServiceDic = GetPlayServiceDic(SelectScreenList.Last().Sn);
                if (PlayServiceDic != null)
                {
                    PlayServiceVisibility = Visibility.Visible;

                    // Takes the first key containing "playservice" in any case. If there is none,
                    // the default pair gives false, while the switch is still shown because the
                    // read succeeded.
                    var temp = PlayServiceDic.FirstOrDefault(x => x.Key.ToLower().Contains("playservice"));
                    IsPlayServiceOpen = temp.Value;
                }
                else
                {
                    PlayServiceVisibility = Visibility.Collapsed;
                }
            }, ResourceDictionaryManager.GetResource("mes", null));
        }

        /// <summary>
        /// Set by ReadBack and null when that read failed. SetPlayServiceState looks up the app
        /// name in it.
        /// </summary>
        private Dictionary<string, bool> PlayServiceDic { get; set; }

        private void DataReset()
        {
            IsADBOpen = false;
            FilePath = "";
            // Clears the backing field, so the bound collection instance stays the same and the
            // grid empties in place.
            softWareInfoList.Clear();
            _searchSoftWareInfoList.Clear();
        }

        private void CommonMultiSet(EmergencySetTypeEnum type)
        {
            if (SelectScreenList == null || SelectScreenList.Count == 0)
            {
                return;
            }

            // With no logged-in screen nothing is sent, no dialog appears and there is no reload.
            if (SelectScreenList.Count(x => x.SysScreenState == ScreenStateEnum.LOGIN) == 0)
            {
                return;
            }



            _resultList = new List<CommonSetResult>();

            WaitingBox.Show(() =>
            {
                // Screens that are not logged in get no result entry. The failure dialog lists
                // them through AddNotOnlineScreen.
                foreach (ScreenProtoModel item in SelectScreenList.Where(x => x.SysScreenState == ScreenStateEnum.LOGIN))
                {
                    // Added before the request goes out so that a fast callback can already find
                    // this SN's entry.
                    _resultList.Add(new CommonSetResult(item.Sn));

                    switch (type)
                    {
                        // Play service is set synchronously, so its result is written here instead
                        // of by OnSuccess or OnFailed.
                        case EmergencySetTypeEnum.PlayService:
                            var curResult = _resultList.Where(x => x.SN == item.Sn).FirstOrDefault();
                            if (SetPlayServiceState(item.Sn, IsPlayServiceOpen))
                            {
                                if (curResult != null){
                                    curResult.IsSuccess = true;
                                }
                            }
                            if (curResult != null)
                            {
                                curResult.IsComplete = true;
                            }
                            break;
                        case EmergencySetTypeEnum.ADB:
                            // This and the following asynchronous cases report through OnSuccess
                            // or OnFailed, or through the install listener.
                            SetADBState(item, IsADBOpen);
                            break;
                        case EmergencySetTypeEnum.Reboot:
                            Reboot(item);
                            break;
                        case EmergencySetTypeEnum.Install:
                            //把密码更新到管理类中
                            FtpChannelInfoManager.Instance.Update(item.Sn, new FtpChannelInfoItem(item.Ip, item.FtpPort.ToString(), item.SyssetFtpPort.ToString(), GetFTPPassword(item),item.IsPrivacy));

                            InstallSoftware(item.Sn, FilePath,item.Ip,item.TerminalEntrancePortHttps,item.token);
                            break;
                        case EmergencySetTypeEnum.Uninstall:
                            UnInstallSoftware(item.Sn, SelectedSoftWareInfo.PackageName);
                            break;
                        case EmergencySetTypeEnum.RunAPK:
                            RunSoftware(item.Sn, SelectedSoftWareInfo.PackageName);
                            break;
                        case EmergencySetTypeEnum.StopAPK:
                            StopSoftware(item.Sn, SelectedSoftWareInfo.PackageName);
                            break;
                        case EmergencySetTypeEnum.Use485:
                            SetUse485Port(item.Sn, Use485);
                            break;
                    }
                }

                // Checks once a second until every entry is complete, whether it succeeded or
                // failed.
                int time = 0;
                while (true)
                {
                    Thread.Sleep(1000);
                    if (_resultList.Where(x => x.IsComplete).Count() == _resultList.Count())
                    {
                        break;
                    }
                    time++;
                }
            }, ResourceDictionaryManager.GetResource("mes", null));

            // Success needs no failures and no offline screen. For example, with 3 selected
            // screens, 2 logged in and both succeeding, one is offline, so the dialog path is
            // still taken.
            if (_resultList.Where(x => !x.IsSuccess).Count() == 0)
            {
                if (SelectScreenList.Where(x => x.SysScreenState != ScreenStateEnum.LOGIN).Count() == 0)
                {
                    //全部成功，并且所有屏幕在线
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        WaitingBox.ShowResource("UC_Reastart_SetSuccess", true, 5, 5, true);
                        // A rebooting terminal cannot be read back, so reboot skips the reload.
                        if (type != EmergencySetTypeEnum.Reboot)
                            ReadBack(null);
                    });

                    return;
                }
            }



            MutiSetResultView view = new MutiSetResultView();
            MutiSetResultViewModel vm = (MutiSetResultViewModel)view.DataContext;
            MutiSetResultInfo info = new MutiSetResultInfo();
            info.Detail = new List<ScreenSetResult>();
            foreach (var item in _resultList.Where(x => !x.IsSuccess))
            {
                // Maps a failed SN back to its screen for name, IP and state. Entries only exist
                // for selected screens, so a match is expected.
                var screenModel = SelectScreenList.Where(x => x.Sn == item.SN).First();
                info.Detail.Add(new ScreenSetResult()
                {
                    Name = screenModel.Alias,
                    Ip = screenModel.Ip,
                    State = screenModel.State,
                    Reason = item.Description

                });
            }

            // The view model appends the selected screens that were not logged in to the failure
            // list.
            vm.AddNotOnlineScreen(info.Detail, SelectScreenList);
            // FailedNum is counted after the offline screens have been added.
            info.FailedNum = info.Detail.Count();

            vm.SetPara(info);
            // ShowDialog blocks, so the reload below runs after the user closes the dialog.
            view.ShowDialog();

            ReadBack(null);
        }

        #region SetInfo

        /// <summary>
        /// 获取485状态
        /// </summary>
        /// <param name="sn"></param>
        private void GetEnable485Occupied(string sn)
        {
            // A value of 1 means 485 is in use, and any other value means not (the setter writes 2
            // for that). The option is visible only when the reply is a SensorBoard, and it stays
            // hidden on a missing reply or an error.
            _read485Door = new ManualResetEvent(false);
            AdvanceFeatureManager m = new AdvanceFeatureManager();

            double portValue = 1;
            var screenModel= ScreenProtoStore.GetInstance().GetScreen(sn);
            m.GetEnable485Port(sn, obj => {
                if (obj != null && obj.obj != null)
                {
                    if (obj.obj is AdvanceFeatureManager.SensorBoard result)
                    {
                        portValue = result.value;
                        if (portValue == 1)
                        {
                            Use485 = true;
                        }
                        else
                        {
                            Use485 = false;
                        }
                        IsUse485Occupied = Visibility.Visible;
                    }
                    else
                        IsUse485Occupied = Visibility.Collapsed;
                }
                else 
                    IsUse485Occupied = Visibility.Collapsed; 
                _read485Door.Set();
            }, 
            obj => {
                IsUse485Occupied = Visibility.Collapsed;
                _read485Door.Set();
            }, 
            null,screenModel.Ip, screenModel.TerminalEntrancePortHttps,screenModel.token);

            _read485Door.WaitOne();
        }
        private void SetUse485Port(string sn, bool use485)
        {
            AdvanceFeatureManager m = new AdvanceFeatureManager();
            // Mirrors the read side: true is sent as 1 and false as 2.
            int port = use485 ? 1 : 2;
            var screenModel = ScreenProtoStore.GetInstance().GetScreen(sn);
            m.SetEnable485Port(sn, port, OnSuccess, OnFailed, null, screenModel.Ip, screenModel.TerminalEntrancePortHttps, screenModel.token);
        }
        /// <summary>
        /// Takes the last 8 characters of Sn, or left-pads a shorter Sn with zeros to 8, then
        /// appends "@" and Key. For example, "AB12345678901" gives "45678901@" + Key and "123"
        /// gives "00000123@" + Key.
        /// </summary>
        private string GetFTPPassword(ScreenProto sc)
        {
            string pre = sc.Sn;
            if (pre.Length >= 8)
            {
                pre = pre.Substring(pre.Length - 8, 8);
            }
            else
            {
                //补0
                pre = pre.PadLeft(8, '0');
            }
            return (pre + "@" + sc.Key);
        }

        /// <summary>
        /// Blocks until one of the two callbacks sets the door.
        /// </summary>
        private void GetADBState(ScreenProtoModel scModel)
        {
            _readADBDoor = new ManualResetEvent(false);
            AdvanceFeatureManager m = new AdvanceFeatureManager();
            m.GetUSBState(scModel.Sn, OnGetADBSuccess, OnGetADBError,scModel.Ip, scModel.TerminalEntrancePortHttps, scModel.token);

            _readADBDoor.WaitOne();
        }

        private void OnGetADBSuccess(ResultInfo<USBState> obj)
        {
            // The IsADBOpen setter also refreshes ADBStateLable through the PropertyChanged
            // handler.
            IsADBOpen = obj.t.IsEnable;
            this._readADBDoor.Set();
        }

        private void OnGetADBError(ResultInfo<object> obj)
        {
            // On error IsADBOpen keeps the false set by DataReset.
            this._readADBDoor.Set();
        }

        /// <summary>
        /// The door is set only after the running-app query answers or the installed-app query
        /// fails, so this waits for both steps of the chain.
        /// </summary>
        private void GetSoftwareInfo(string sn)
        {
            _readSoftwareInfoDoor = new ManualResetEvent(false);

            AppManager m = new AppManager();
            var screenModel = ScreenProtoStore.GetInstance().GetScreen(sn);
            m.GetInstalledSoftwareInfo(sn, OnGetInstallInfoSuc, OnGetInstallInfoError,null, screenModel.Ip, screenModel.TerminalEntrancePortHttps,screenModel.token);

            _readSoftwareInfoDoor.WaitOne();

        }

        private void OnGetInstallInfoSuc(ResultInfo<List<SoftwareVersionInfo>> obj)
        {
            foreach (var item in obj.t)
            {
                // Callbacks run off the UI thread, so the bound collection is changed through the
                // dispatcher. The search list is a plain list and is filled directly.
                Application.Current.Dispatcher.Invoke(() =>
                {
                    SoftWareInfoList.Add(item);
                });
                
                _searchSoftWareInfoList.Add(item);
            }
            // The running-app query starts only after the installed list is filled, because its
            // reply marks entries already in that list.
            GetRunningSoftwareInfo(obj.Sn);
        }

        private void OnGetInstallInfoError(ResultInfo<object> obj)
        {
            _readSoftwareInfoDoor.Set();
        }

        private void GetRunningSoftwareInfo(string sn)
        {
            AppManager m = new AppManager();
            var screenModel = ScreenProtoStore.GetInstance().GetScreen(sn);
            m.GetRunningSoftwareInfo(sn, OnGetRunningInfoSuc, OnGetRunningInfoError,null, screenModel.Ip, screenModel.TerminalEntrancePortHttps,screenModel.token);
        }

        private void OnGetRunningInfoSuc(ResultInfo<List<SoftwareVersionInfo>> obj)
        {
            foreach (var item in obj.t)
            {
                // The same objects were added to both lists, so a running package's Status changes
                // wherever it is shown.
                softWareInfoList.Where(x => x.PackageName == item.PackageName).First().Status = SoftwareStatus.Running;
                _searchSoftWareInfoList.Where(x => x.PackageName == item.PackageName).First().Status = SoftwareStatus.Running;
            }
            this._readSoftwareInfoDoor.Set();
        }

        private void OnGetRunningInfoError(ResultInfo<object> obj)
        {
            _readSoftwareInfoDoor.Set();
        }


        /// <summary>
        /// The success callback counts one reply, and an error pushes Flag to 100. A false from
        /// WaitForSomeFlag yields null, which hides the play-service switch. A reply without data
        /// yields an empty dictionary.
        /// </summary>
        private Dictionary<string, bool> GetPlayServiceDic(string sn)
        {
            int Flag = 0;
            AdvanceFeatureManager m = new AdvanceFeatureManager();
            Dictionary<string, bool> resDic = new Dictionary<string, bool>();
            var screenModel = ScreenProtoStore.GetInstance().GetScreen(sn);
            m.GetPlayServiceState(sn,
                res =>
                {
                    if (res?.t != null)
                    {
                        resDic = res.t;
                    }
                    Flag++;
                },
                r =>
                {
                    Flag = 100;
                },
                null, screenModel.Ip, screenModel.TerminalEntrancePortHttps, screenModel.token);
            if (!WaitForFlag.WaitForSomeFlag(1, ref Flag))
            {
                return null;
            }
            return resDic;
        }

        private bool SetPlayServiceState(string sn, bool operate)
        {
            int Flag = 0;
            AdvanceFeatureManager m = new AdvanceFeatureManager();
            // The app name comes from the dictionary read by ReadBack, so setting depends on a
            // prior successful read.
            var jj = PlayServiceDic.FirstOrDefault(x => x.Key.ToLower().Contains("playservice"));
            if (string.IsNullOrWhiteSpace(jj.Key))
            {
                return false;
            }
            string appName = jj.Key;
            var screenModel = ScreenProtoStore.GetInstance().GetScreen(sn);
            m.SetPlayServiceState(sn, appName, operate,
                res =>
                {
                    Flag++;
                },
                r =>
                {
                    Flag = 100;
                },
                null, screenModel.Ip, screenModel.TerminalEntrancePortHttps, screenModel.token);
            // Returns true only when WaitForSomeFlag reports true for Flag; the reply content is
            // not checked.
            if (!WaitForFlag.WaitForSomeFlag(1, ref Flag))
            {
                return false;
            }
            return true;
        }

        private void SetADBState(ScreenProtoModel scModel, bool operate)
        {
            AdvanceFeatureManager m = new AdvanceFeatureManager();
            // The outcome arrives later through OnSuccess or OnFailed, matched by scModel.Sn.
            m.SetUSBState(scModel.Sn, operate, OnSuccess, OnFailed, scModel.Ip, scModel.TerminalEntrancePortHttps,scModel.token);
        }

        private void Reboot(ScreenProtoModel scModel)
        {
            AdvanceFeatureManager m = new AdvanceFeatureManager();
            m.EmergencyReboot(scModel.Sn, OnSuccess, OnFailed, scModel.Ip, scModel.TerminalEntrancePortHttps, scModel.token);
        }


        private void InstallSoftware(string sn, string filePath, string ip = "", int port = 0, string token = "")
        {
            Installer installer = new Installer(ip, port,token);
            // The lambda captures sn so that a refused check fails the right terminal's entry.
            // Only the check, transfer-failed and install-result callbacks touch _resultList; the
            // others are empty.
            UpgradeListener listener = new UpgradeListener(OnTransfered, check => OnCheck(sn, check), OnStarted, OnAbort, OnThransFailed, OnCompleted, OnAllCompleted, OnInstallResult);
            installer.Install(sn, filePath, listener, this.IsInstallAndRun, this.IsRunAfterBoot);
        }

        private void OnTransfered(FileInfo arg1, long arg2)
        {
        }

        /// <summary>
        /// A check that refuses the transfer (no FTP channel) ends that terminal's install as failed.
        /// </summary>
        private void OnCheck(string sn, CheckTransferResult obj)
        {
            if (!obj.CanTransfer)
                OnFailed(new ResultInfo<object>() { Sn = sn, ErrorCode = obj.ErrorCode });
        }

        private void OnStarted(FileInfo obj)
        {
        }

        private void OnAbort(FileInfo obj)
        {
        }

        private void OnThransFailed(ErrorInfo obj)
        {
            // A transfer failure ends the entry as failed, with the error type's name as the
            // description.
            OnFailed(new ResultInfo<object>() { Sn = obj.Sn, ErrorCode = obj.ErrorCode, Description = obj.Type.ToString() });
        }

        private void OnCompleted(FileInfo obj)
        {
        }

        private void OnAllCompleted(PublishResultInfo obj)
        {
        }

        private void OnInstallResult(string sn,int errorCode)
        {
            // Code 0 is success. Any other code, for example 5, becomes the description "5 "
            // followed by its text from ErrorCodeConvertToInfo.
            if (errorCode == 0)
            {
                var curResult = _resultList.Where(x => x.SN == sn).First();
                curResult.IsSuccess = true;
                curResult.IsComplete = true;
            }
            else
            {
                var curResult = _resultList.Where(x => x.SN == sn).First();
                curResult.Description = errorCode.ToString()+" "+ErrorCodeConvertToInfo.GetInfo(errorCode);
                curResult.IsComplete = true;
            }
        }

        private void UnInstallSoftware(string sn, string packageName)
        {
            AppManager m = new AppManager();
            var screemModel = ScreenProtoStore.GetInstance().GetScreen(sn);
            m.UnInstallSoftware(sn, packageName, OnSuccess, OnFailed,null,screemModel.Ip, screemModel.TerminalEntrancePortHttps, screemModel.token);
        }

        private void StopSoftware(string sn, string packageName)
        {
            AppManager m = new AppManager();
            var screemModel = ScreenProtoStore.GetInstance().GetScreen(sn);
            m.StopSoftware(sn, packageName, OnSuccess, OnFailed,null, screemModel.Ip, screemModel.TerminalEntrancePortHttps,screemModel.token);
        }

        private void RunSoftware(string sn, string packageName)
        {
            AppManager m = new AppManager();
            var screemModel = ScreenProtoStore.GetInstance().GetScreen(sn);
            m.RunSoftware(sn, packageName, OnSuccess, OnFailed,null, screemModel.Ip, screemModel.TerminalEntrancePortHttps, screemModel.token);
        }

        private void OnSuccess(ResultInfo<object> obj)
        {
            // Marks the entry both successful and complete, so the polling loop can count it.
            var curResult = _resultList.Where(x => x.SN == obj.Sn).First();
            curResult.IsSuccess = true;
            curResult.IsComplete = true;
        }

        private void OnFailed(ResultInfo<object> obj)
        {
            // IsSuccess stays false, so the batch treats this screen as failed. The reason is
            // stored as "ErrorCode Description".
            var curResult = _resultList.Where(x => x.SN == obj.Sn).First();
            curResult.Description = obj.ErrorCode.ToString() + " " + obj.Description;
            curResult.IsComplete = true;
        }
        #endregion

        #region 隔离卡
        /// <summary>
        /// Filled from the last read screen's 485 reply and applied to every logged-in screen
        /// through CheckADB with "2".
        /// </summary>
        private bool use485 = false;
        public bool Use485
        {
            get
            {
                return use485;
            }
            set
            {
                SetProperty(ref use485, value, "Use485");
            }
        }

        /// <summary>
        /// Visible only when the last read returned a SensorBoard value.
        /// </summary>
        private Visibility isUse485Occupied = Visibility.Collapsed;
        public Visibility IsUse485Occupied
        {
            get
            {
                return isUse485Occupied;
            }
            set
            {
                SetProperty(ref isUse485Occupied, value, "IsUse485Occupied");
            }
        }
        #endregion
    }
}
