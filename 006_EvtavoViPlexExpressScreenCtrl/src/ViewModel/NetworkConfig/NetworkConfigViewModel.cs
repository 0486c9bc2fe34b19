using Evtavo.Platform.BLL.Screen.ScreenCtrl.NetWorkConfigManage;
using Evtavo.Platform.DAL.Player.Access.Network;
using Evtavo.Platform.Helper;
using Microsoft.Practices.Composite.Presentation.Commands;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;

namespace Evtavo.ViPlex.Express.ScreenCtrl.ViewModel.NetworkConfig
{
    /// <summary>
    /// Network page (navigator Tag 11): the terminal's Ethernet (DHCP or fixed address), Wi-Fi
    /// (on/off, the networks it sees, connecting to one) and mobile network (flight mode), through
    /// NetWorkConfigBLL.
    /// </summary>
    public class NetworkConfigViewModel : ScreenCtrlViewModelBase
    {
        private readonly NetWorkConfigBLL _bll = new NetWorkConfigBLL();
        private EthernetConfiguration _ethernet = new EthernetConfiguration();
        private bool _isWifiEnabled;
        private bool _isFlightMode;
        private ObservableCollection<WifiConfigInfo> _wifiList = new ObservableCollection<WifiConfigInfo>();
        private string _wifiPassword;

        public NetworkConfigViewModel()
        {
            ReadBackDelegate = ReadNetwork;
            ApplyDelegate = sn =>
            {
                int flag = 0, failed = 0;
                _bll.SetEthernetInfo(sn, new List<EthernetConfiguration>() { Ethernet }, r => flag++, e => { failed++; flag++; });
                _bll.SetWifiEnabledValue(sn, IsWifiEnabled, r => flag++, e => { failed++; flag++; });
                _bll.SetFlightMode(sn, new FlightMode() { FlightModeEnable = IsFlightMode }, r => flag++, e => { failed++; flag++; });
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

        private bool? ReadNetwork(string sn)
        {
            var ethernet = WaitForFlag.WaitFor<List<EthernetConfiguration>>(cb => _bll.GetEthernetInfo(sn, r => cb(r.t), e => cb(null)));
            if (ethernet == null || ethernet.Count == 0)
                return false;
            Ethernet = ethernet[0];
            int flag = 0;
            _bll.GetIsWifiEnable(sn, r => { IsWifiEnabled = r.t?.OpenState == true; flag++; }, e => flag++);
            _bll.GetFlightMode(sn, r => { IsFlightMode = r.t?.FlightModeEnable == true; flag++; }, e => flag++);
            _bll.GetWifiListInfo(sn, r =>
            {
                WifiList = new ObservableCollection<WifiConfigInfo>((r.t ?? new List<WifiDescription>()).Select(w => new WifiConfigInfo(sn, w.SSID, w.Security, w.Level, w.Security, w.State)));
                flag++;
            }, e => flag++);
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
            if (wifi == null || SelectScreenList?.Count != 1)
                return;
            string sn = SelectScreenList[0].Sn;
            ShowSetting(() => WaitForFlag.WaitFor<bool>(cb => _bll.WifiConnect(sn, wifi.Name, WifiPassword, r => cb(true), e => cb(false))) ? 1 : -1);
        }
    }
}
