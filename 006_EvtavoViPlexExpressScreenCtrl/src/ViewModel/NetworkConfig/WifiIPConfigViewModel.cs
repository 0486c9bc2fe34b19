using Evtavo.Platform.BLL.Screen.ScreenCtrl.NetWorkConfigManage;
using Evtavo.Platform.DAL.Player.Access.Network;
using Evtavo.Platform.Helper;
using Evtavo.Platform.ViewModel;
using Microsoft.Practices.Composite.Presentation.Commands;
using System.Windows;
using System.Windows.Input;

namespace Evtavo.ViPlex.Express.ScreenCtrl.ViewModel.NetworkConfig
{
    /// <summary>
    /// WifiIPConfig dialog: the address the terminal uses on one Wi-Fi network (DHCP or fixed IP,
    /// mask, gateway, DNS), read and set through NetWorkConfigBLL.
    /// </summary>
    public class WifiIPConfigViewModel : ViewModelBase
    {
        private readonly NetWorkConfigBLL _bll = new NetWorkConfigBLL();
        private WifiIPConfigInfo _config = new WifiIPConfigInfo();

        public string Sn { get; set; }

        public string Security { get; set; }

        public string Ssid { get; set; }

        public bool IsStaticIp
        {
            get { return _config.isStaticIp; }
            set { _config.isStaticIp = value; RaisePropertyChanged("IsStaticIp"); }
        }

        public string Ip
        {
            get { return _config.ip; }
            set { _config.ip = value; RaisePropertyChanged("Ip"); }
        }

        public string Mask
        {
            get { return _config.mask; }
            set { _config.mask = value; RaisePropertyChanged("Mask"); }
        }

        public string GateWay
        {
            get { return _config.gateWay; }
            set { _config.gateWay = value; RaisePropertyChanged("GateWay"); }
        }

        public string Dns
        {
            get { return _config.dns == null ? null : string.Join(",", _config.dns); }
            set { _config.dns = value?.Split(','); RaisePropertyChanged("Dns"); }
        }

        /// <summary>
        /// Reads the network's current settings from the terminal (the dialog's Loaded).
        /// </summary>
        public ICommand Loaded
        {
            get { return new DelegateCommand<object>(obj => Read(), arg => true); }
        }

        private void Read()
        {
            WaitForFlag.WaitFor<bool>(cb => _bll.GetWifiIPConfig(Sn, r => { if (r.t != null) _config = r.t; cb(true); }, e => cb(false)));
            foreach (var name in new[] { "IsStaticIp", "Ip", "Mask", "GateWay", "Dns" })
                RaisePropertyChanged(name);
        }

        /// <summary>
        /// Sends the settings for this network and closes the dialog (the parameter) once the
        /// terminal took them.
        /// </summary>
        public ICommand SaveCommand
        {
            get { return new DelegateCommand<object>(OnSave, arg => true); }
        }

        private void OnSave(object window)
        {
            _config.ssid = Ssid;
            _config.security = Security;
            if (WaitForFlag.WaitFor<bool>(cb => _bll.SetWifiIPConfig(Sn, _config, r => cb(true), e => cb(false))))
                (window as Window)?.Close();
        }
    }
}
