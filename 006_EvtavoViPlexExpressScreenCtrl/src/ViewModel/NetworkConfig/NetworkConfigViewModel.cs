/*
 * Reads and sets the selected terminal's Ethernet, Wi-Fi switch and flight mode, and connects it
 * to a Wi-Fi network. Read-back first waits for the Ethernet settings. It then starts three more
 * reads that all bump one shared counter. Apply works the same way, with a second counter for
 * errors. The 4G module commands each run their blocking sequence inside ShowSetting, and each
 * reports 1 for success or -1 for failure.
 */
using Evtavo.Platform.BLL.Screen.ScreenCtrl.NetWorkConfigManage;
using Evtavo.Platform.DAL.Player.Access.Network;
using Evtavo.Platform.Global;
using Evtavo.Platform.Helper;
using Microsoft.Practices.Composite.Presentation.Commands;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows.Input;

namespace Evtavo.ViPlex.Express.ScreenCtrl.ViewModel.NetworkConfig
{
    /// <summary>
    /// Network page (navigator Tag 11): the terminal's Ethernet (DHCP or fixed address), Wi-Fi
    /// (on/off, the networks it sees, connecting to one), mobile network (flight mode) and the update
    /// of its 4G module, through NetWorkConfigBLL.
    /// </summary>
    public class NetworkConfigViewModel : ScreenCtrlViewModelBase
    {
        /// <summary>
        /// One NetWorkConfigBLL instance serves every read, set, connect and module call of the
        /// page.
        /// </summary>
        private readonly NetWorkConfigBLL _bll = new NetWorkConfigBLL();
        private EthernetConfiguration _ethernet = new EthernetConfiguration();
        private bool _isWifiEnabled;
        private bool _isFlightMode;
        private ObservableCollection<WifiConfigInfo> _wifiList = new ObservableCollection<WifiConfigInfo>();
        private string _wifiPassword;
        /// <summary>
        /// Stays null until ReadModuleCommand has run once.
        /// </summary>
        private ModeCurttenState _moduleInfo;
        private string _moduleState;
        private string _moduleFile;
        private int _moduleProgress;

        public NetworkConfigViewModel()
        {
            ReadBackDelegate = ReadNetwork;
            // All three sets are sent without waiting for each other. Each success or error
            // callback bumps flag, and an error also bumps failed. Example: Ethernet and Wi-Fi
            // succeed and flight mode fails, so flag ends at 3 and failed at 1, and Apply reports
            // false.
            ApplyDelegate = sn =>
            {
                int flag = 0, failed = 0;
                _bll.SetEthernetInfo(sn, new List<EthernetConfiguration>() { Ethernet }, r => flag++, e => { failed++; flag++; });
                _bll.SetWifiEnabledValue(sn, IsWifiEnabled, r => flag++, e => { failed++; flag++; });
                _bll.SetFlightMode(sn, new FlightMode() { FlightModeEnable = IsFlightMode }, r => flag++, e => { failed++; flag++; });
                // Reports true only when WaitForSomeFlag reports success and no callback was an
                // error.
                return WaitForFlag.WaitForSomeFlag(3, ref flag) && failed == 0;
            };
        }

        /// <summary>
        /// The first Ethernet port's settings (Address: static or DHCP, IP and mask; Gateway, DNS).
        /// </summary>
        public EthernetConfiguration Ethernet
        {
            get { return _ethernet; }
            set { SetProperty(ref _ethernet, value, "Ethernet"); }
        }

        public bool IsWifiEnabled
        {
            get { return _isWifiEnabled; }
            set { SetProperty(ref _isWifiEnabled, value, "IsWifiEnabled"); ApplyIsEnabled = true; }
        }

        public bool IsFlightMode
        {
            get { return _isFlightMode; }
            set { SetProperty(ref _isFlightMode, value, "IsFlightMode"); ApplyIsEnabled = true; }
        }

        public ObservableCollection<WifiConfigInfo> WifiList
        {
            get { return _wifiList; }
            set { SetProperty(ref _wifiList, value, "WifiList"); }
        }

        public string WifiPassword
        {
            get { return _wifiPassword; }
            set { SetProperty(ref _wifiPassword, value, "WifiPassword"); }
        }

        /// <summary>
        /// The Ethernet read blocks until its callback arrives. A failed or empty reply returns
        /// false before any other read is sent, and only the first port is kept.
        /// </summary>
        private bool? ReadNetwork(string sn)
        {
            var ethernet = WaitForFlag.WaitFor<List<EthernetConfiguration>>(cb => _bll.GetEthernetInfo(sn, r => cb(r.t), e => cb(null)));
            if (ethernet == null || ethernet.Count == 0)
                return false;
            Ethernet = ethernet[0];
            int flag = 0;
            // A successful reply with no data counts as Wi-Fi off. On an error, IsWifiEnabled
            // keeps its previous value.
            _bll.GetIsWifiEnable(sn, r => { IsWifiEnabled = r.t?.OpenState == true; flag++; }, e => flag++);
            _bll.GetFlightMode(sn, r => { IsFlightMode = r.t?.FlightModeEnable == true; flag++; }, e => flag++);
            _bll.GetWifiListInfo(sn, r =>
            {
                // The list is replaced as a whole. A reply without a list gives an empty
                // collection.
                WifiList = new ObservableCollection<WifiConfigInfo>((r.t ?? new List<WifiDescription>()).Select(w => new WifiConfigInfo(sn, w.SSID, w.Security, w.Level, w.Security, w.State)));
                flag++;
            }, e => flag++);
            // The wait's outcome is not checked, so failed Wi-Fi or flight-mode reads still make
            // the read-back return true.
            WaitForFlag.WaitForSomeFlag(3, ref flag);
            return true;
        }

        /// <summary>
        /// Connects the terminal to the chosen Wi-Fi network with the password typed.
        /// </summary>
        public ICommand ConnectWifiCommand
        {
            get { return new DelegateCommand<object>(OnConnectWifi, arg => true); }
        }

        private void OnConnectWifi(object obj)
        {
            var wifi = obj as WifiConfigInfo;
            // Acts only when a WifiConfigInfo is passed and exactly one terminal is selected.
            if (wifi == null || SelectScreenList?.Count != 1)
                return;
            string sn = SelectScreenList[0].Sn;
            // WaitFor blocks until the connect callback fires. Success maps to 1 and an error maps
            // to -1.
            ShowSetting(() => WaitForFlag.WaitFor<bool>(cb => _bll.WifiConnect(sn, wifi.Name, WifiPassword, r => cb(true), e => cb(false))) ? 1 : -1);
        }

        /// <summary>
        /// The terminal's 4G module (model, version) as it reports it.
        /// </summary>
        public ModeCurttenState ModuleInfo
        {
            get { return _moduleInfo; }
            set { SetProperty(ref _moduleInfo, value, "ModuleInfo"); }
        }

        /// <summary>
        /// The module update's state, as text.
        /// </summary>
        public string ModuleState
        {
            get { return _moduleState; }
            set { SetProperty(ref _moduleState, value, "ModuleState"); }
        }

        /// <summary>
        /// The module update package (.zip) chosen on this PC.
        /// </summary>
        public string ModuleFile
        {
            get { return _moduleFile; }
            set { SetProperty(ref _moduleFile, value, "ModuleFile"); }
        }

        public int ModuleProgress
        {
            get { return _moduleProgress; }
            set { SetProperty(ref _moduleProgress, value, "ModuleProgress"); }
        }

        /// <summary>
        /// Reads the selected terminal's 4G module and its update status.
        /// </summary>
        public ICommand ReadModuleCommand
        {
            get { return new DelegateCommand<object>(OnReadModule, arg => true); }
        }

        private void OnReadModule(object obj)
        {
            if (SelectScreenList?.Count != 1)
                return;
            string sn = SelectScreenList[0].Sn;
            ShowSetting(() =>
            {
                ModuleInfo = _bll.Get4GModeVersion(sn);
                ModuleState = _bll.GetModeDesc(sn);
                // ModuleState is set even when the version read fails. Only ModuleInfo decides the
                // result.
                return ModuleInfo != null ? 1 : -1;
            });
        }

        public ICommand SelectModuleFileCommand
        {
            get { return new DelegateCommand<object>(OnSelectModuleFile, arg => true); }
        }

        private void OnSelectModuleFile(object obj)
        {
            // Only .zip files are offered.
            var dialog = new System.Windows.Forms.OpenFileDialog() { Filter = "*.zip|*.zip" };
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                ModuleFile = dialog.FileName;
        }

        /// <summary>
        /// Checks where the terminal takes the package, uploads it there, then starts the module
        /// update with the package's name, MD5 and size.
        /// </summary>
        public ICommand UpdateModuleCommand
        {
            get { return new DelegateCommand<object>(OnUpdateModule, arg => true); }
        }

        private void OnUpdateModule(object obj)
        {
            // The sn and path are copied into locals, so changing ModuleFile during the update
            // does not affect the running upload.
            if (SelectScreenList?.Count != 1 || !File.Exists(ModuleFile))
                return;
            string sn = SelectScreenList[0].Sn, file = ModuleFile;
            ShowSetting(() =>
            {
                // With no upload path from the terminal, nothing is uploaded.
                if (_bll.GetUpLoadPath(sn) == null)
                    return -1;
                int uploaded = 0;
                // Each progress report updates ModuleProgress. A value of 100 or a negative value
                // marks the upload as finished.
                _bll.UpLoadZip(sn, file, percent => { ModuleProgress = percent; if (percent == 100 || percent < 0) uploaded = 1; });
                // A negative final progress counts as failure. Example: reports of 40, 80, then -1
                // end the wait with ModuleProgress -1, so the command returns -1.
                if (!WaitForFlag.WaitForSomeFlag(1, ref uploaded, 100, 3000) || ModuleProgress < 0)
                    return -1;
                // Sends the file name, its MD5 and its length in bytes as text; for example, a
                // 2048-byte file sends "2048".
                int result = _bll.SetUpLoadOver(sn, Path.GetFileName(file), FileManager.GetMD5WithFilePath(file), new FileInfo(file).Length.ToString());
                // Only -1 aborts. Any other code is turned into text for ModuleState, and the
                // command reports 1.
                if (result == -1)
                    return -1;
                ModuleState = _bll.GetErrorDesc(result);
                return 1;
            });
        }
    }
}
