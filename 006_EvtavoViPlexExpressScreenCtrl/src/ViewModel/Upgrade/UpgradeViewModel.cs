using Evtavo.Platform.BLL.OnlineUG;
using Evtavo.Platform.BLL.Screen;
using Evtavo.Platform.BLL.Screen.ScreenCtrl.Upgrade;
using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Platform.Global;
using Evtavo.ViPlex.Express.ScreenCtrl.View.Upgrade;
using Microsoft.Practices.Composite.Presentation.Commands;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;

namespace Evtavo.ViPlex.Express.ScreenCtrl.ViewModel.Upgrade
{
    /// <summary>
    /// Upgrade page (navigator Tag 13): the selected terminals with their versions, a local
    /// package or the online one (UGInfoWindow, downloaded by DownLoadBLL into ug\) sent and
    /// installed by UpgradeHelper. CtrlMainBoard reads the counters below when it closes.
    /// </summary>
    public class UpgradeViewModel : ScreenCtrlViewModelBase
    {
        /// <summary>
        /// Terminals whose upgrade has started and not yet reported its end.
        /// </summary>
        public int _upgradingCount;

        /// <summary>
        /// Terminals whose online package is downloading (cancelled when the window closes).
        /// </summary>
        public List<ScreenProtoForUpgradeModel> _downLoadScreenList = new List<ScreenProtoForUpgradeModel>();

        public DownLoadBLL _downloadBLL = new DownLoadBLL();

        private readonly VersionReader _versionReader = new VersionReader();
        private ObservableCollection<ScreenProtoForUpgradeModel> _upgradeScreenList = new ObservableCollection<ScreenProtoForUpgradeModel>();
        private bool _isParentEnable = true;
        private string _pkgPath;

        /// <summary>
        /// Upgrades of terminals without a gateway waiting for their settings session, by Sn (SystemSettingManager
        /// reports every connect to the connecter started last).
        /// </summary>
        private readonly Dictionary<string, System.Action<bool>> _waitingForSysset = new Dictionary<string, System.Action<bool>>();

        public UpgradeViewModel()
        {
            PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == "SelectScreenList")
                    UpgradeScreenList = new ObservableCollection<ScreenProtoForUpgradeModel>(
                        (SelectScreenList ?? new ObservableCollection<ScreenProtoModel>()).Select(x => new ScreenProtoForUpgradeModel(x) { Screen = x, IsSelected = true }));
            };
            ReadBackDelegate = sn =>
            {
                // Only a failed read reports back; the versions land in the rows themselves.
                bool ok = true;
                _versionReader.GetFireWareVersion(UpgradeScreenList, false, r => ok = false);
                return ok;
            };
        }

        public ObservableCollection<ScreenProtoForUpgradeModel> UpgradeScreenList
        {
            get { return _upgradeScreenList; }
            set { SetProperty(ref _upgradeScreenList, value, "UpgradeScreenList"); }
        }

        /// <summary>
        /// The page is disabled while a dialog of its own is open.
        /// </summary>
        public bool IsParentEnable
        {
            get { return _isParentEnable; }
            set { SetProperty(ref _isParentEnable, value, "IsParentEnable"); }
        }

        /// <summary>
        /// The local upgrade package chosen by the user.
        /// </summary>
        public string PkgPath
        {
            get { return _pkgPath; }
            set { SetProperty(ref _pkgPath, value, "PkgPath"); }
        }

        /// <summary>
        /// The row's check box: the parameter is the terminal's Sn.
        /// </summary>
        public void OnCheckBoxClickCommand(object sn)
        {
            var item = UpgradeScreenList.FirstOrDefault(x => x.Sn == sn as string);
            if (item != null)
                item.IsSelected = !item.IsSelected;
        }

        /// <summary>
        /// Keeps the grid's selected rows in step with the check boxes.
        /// </summary>
        public void OnDataGridSelectionChanged(DataGrid dataGrid)
        {
            dataGrid.SelectedItems.Clear();
            foreach (var item in UpgradeScreenList.Where(x => x.IsSelected))
                dataGrid.SelectedItems.Add(item);
        }

        public ICommand SelectPackageCommand
        {
            get { return new DelegateCommand<object>(OnSelectPackage, arg => true); }
        }

        private void OnSelectPackage(object obj)
        {
            var dialog = new System.Windows.Forms.OpenFileDialog() { Filter = "*.zip|*.zip" };
            if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                return;
            var version = _versionReader.GetInstalledPackageVersion(dialog.FileName);
            if (version?.Item1 == null)
                return;
            PkgPath = dialog.FileName;
            foreach (var item in UpgradeScreenList)
            {
                item.PkgPath = PkgPath;
                item.PkgVersion = version.Item1.PkgVersion;
                item.PkgSize = new FileInfo(PkgPath).Length;
                item.IsSysPkg = _versionReader.IsSysytemPackage(version.Item1.Package);
            }
        }

        /// <summary>
        /// Upgrades the checked terminals with the chosen local package.
        /// </summary>
        public ICommand UpgradeCommand
        {
            get { return new DelegateCommand<object>(obj => { foreach (var item in UpgradeScreenList.Where(x => x.IsSelected && x.PkgPath != null).ToList()) StartUpgrade(item, false); }, arg => true); }
        }

        /// <summary>
        /// Looks up the online package of the checked terminal and, once the user agrees in
        /// UGInfoWindow, downloads it and upgrades with it.
        /// </summary>
        public ICommand OnlineUpgradeCommand
        {
            get { return new DelegateCommand<object>(OnOnlineUpgrade, arg => true); }
        }

        private async void OnOnlineUpgrade(object obj)
        {
            foreach (var item in UpgradeScreenList.Where(x => x.IsSelected).ToList())
            {
                await new OnlineUpgradeBLL().GetOnlineUGInfo(item.Screen);
                if (string.IsNullOrEmpty(item.Screen.PkgUrl))
                    continue;
                var window = new UGInfoWindow(item.Screen) { DataContext = this };
                window.UpgradeLoaed = () => Download(item);
                window.ShowDialog();
            }
        }

        private void Download(ScreenProtoForUpgradeModel item)
        {
            string url = item.Screen.PkgUrl;
            string file = Path.Combine(System.Windows.Forms.Application.StartupPath, "ug", Path.GetFileName(url.Split('?')[0]));
            _downLoadScreenList.Add(item);
            _downloadBLL.StartDownLoad(url, (s, e) =>
            {
                item.ProgressPercent = e.ProgressPercentage + "%";
                if (e.ProgressPercentage == 100)
                    Downloaded(item, file);
            }, () => Downloaded(item, file));
        }

        private void Downloaded(ScreenProtoForUpgradeModel item, string file)
        {
            _downLoadScreenList.Remove(item);
            item.PkgPath = file;
            item.PkgVersion = item.Screen.PkgVersionCode;
            item.PkgSize = item.Screen.PkgSize;
            StartUpgrade(item, true);
        }

        private void StartUpgrade(ScreenProtoForUpgradeModel item, bool isOnline)
        {
            var helper = new UpgradeHelper(item.Sn, item, isOnline);
            helper.EnabledChangedEvent += (sn, isSuccess, isTranslateSuccess) => _upgradingCount--;
            _upgradingCount++;
            var screen = item.Screen;
            if (screen.TerminalEntrancePortHttps == 16674)
            {
                helper.Upgrade(item.IsSysPkg || isOnline, false, screen);
                return;
            }
            // Without the gateway the package goes by FTP and its install on the settings session, as the emergency page sends them.
            FtpChannelInfoManager.Instance.Update(screen.Sn, new FtpChannelInfoItem(screen.Ip, screen.FtpPort.ToString(), screen.SyssetFtpPort.ToString(), DataUtil.GetFTPPassword(screen.Sn, screen.Key), screen.IsPrivacy));
            _waitingForSysset[screen.Sn] = isSuc =>
            {
                screen.IsSyssetLogin = isSuc;
                helper.Upgrade(item.IsSysPkg || isOnline, false, screen);
            };
            var connecter = new SystemConnecter();
            connecter.CompleteEvent += (sn, isSuc, description) =>
            {
                if (_waitingForSysset.TryGetValue(sn, out var upgrade) && _waitingForSysset.Remove(sn))
                    upgrade(isSuc);
            };
            connecter.Connect(screen.Sn);
        }
    }
}
