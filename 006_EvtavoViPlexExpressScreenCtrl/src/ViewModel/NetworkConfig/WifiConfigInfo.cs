/*
 * Holds the display state for one entry in a wireless network list and opens that network's IP
 * settings dialog. The full constructor takes the raw access point data and builds everything the
 * row shows: a status-prefixed security caption, marker visibility and text colour from the
 * connection state, and a lock, setting and signal-strength icon. Icon paths switch to an Images2
 * folder when the selected theme is not "Default". Later writes to State refresh only the markers
 * and text colour.
 */
using Microsoft.Practices.Composite.Presentation.Commands;
using Evtavo.Platform.DAL.Player.Access.Network;
using Evtavo.Platform.Global;
using Evtavo.Platform.ViewModel;
using Evtavo.ViPlex.Express.Views.View;
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
namespace Evtavo.ViPlex.Express.ScreenCtrl.ViewModel.NetworkConfig
{
    /// <summary>
    /// Every bound property raises change notification through SetProperty from ViewModelBase, so
    /// the view refreshes when a value is assigned.
    /// </summary>
    public class WifiConfigInfo : ViewModelBase
    {
        #region ImagePath
        /// <summary>
        /// Pack URIs into the views assembly; the theme check in the update methods rewrites their
        /// folder segment rather than keeping separate paths per theme.
        /// </summary>
        string LOCKIMAGE = "/Evtavo.ViPlex.Express.Views;component/Themes/Images/ScreenCtrl/NetWorkConfig/lock.png";
        string SETTINGIMAGE = "/Evtavo.ViPlex.Express.Views;component/Themes/Images/ScreenCtrl/NetWorkConfig/wifiSetting.png";
        string WIFIFIRSTLEVEL = "/Evtavo.ViPlex.Express.Views;component/Themes/Images/ScreenCtrl/NetWorkConfig/wifi_0.png";
        string WIFISECONDLEVEL = "/Evtavo.ViPlex.Express.Views;component/Themes/Images/ScreenCtrl/NetWorkConfig/wifi_1.png";
        string WIFITHIRDLEVEL = "/Evtavo.ViPlex.Express.Views;component/Themes/Images/ScreenCtrl/NetWorkConfig/wifi_2.png";
        string WIFIFORTHLEVEL = "/Evtavo.ViPlex.Express.Views;component/Themes/Images/ScreenCtrl/NetWorkConfig/wifi_3.png";
        string WIFIFIFTHLEVEL = "/Evtavo.ViPlex.Express.Views;component/Themes/Images/ScreenCtrl/NetWorkConfig/wifi_4.png";
        /// <summary>
        /// Locked value that means no lock icon is shown; UpdateLockStateImg compares against it
        /// with exact, case-sensitive string equality.
        /// </summary>
        string LOCKTYPE = "NONE";
        string Connected = "/Evtavo.ViPlex.Express.Views;component/Themes/Images/ScreenCtrl/NetWorkConfig/selected.png";
        string Connecting = "/Evtavo.ViPlex.Express.Views;component/Themes/Images/ScreenCtrl/NetWorkConfig/Connecting.gif";
        #endregion
        #region Property
        /// <summary>
        /// Set only by the full constructor and exposed read-only through Sn; it identifies the
        /// target passed on to the IP settings dialog.
        /// </summary>
        private string _sn;

        public string Security
        {
            get { return _security; }
            set { SetProperty(ref _security, value, "Security"); }
        }

        public string StateImagePath
        {
            get { return _stateImagePath; }
            set { SetProperty(ref _stateImagePath, value, "StateImagePath"); }
        }

        public string Sn
        {
            get { return _sn; }
        }

        private string _name;
        public string Name
        {
            get { return _name; }
            set { SetProperty(ref _name, value, "Name"); }
        }

        private string _locked;
        public string Locked
        {
            get { return _locked; }
            set { SetProperty(ref _locked, value, "Locked"); }
        }

        private BitmapImage _lockImg;
        public BitmapImage LockImg
        {
            get { return _lockImg; }
            set { SetProperty(ref _lockImg, value, "LockImg"); }
        }

        private BitmapImage _settingImg;
        public BitmapImage SettingImg
        {
            get { return _settingImg; }
            set { SetProperty(ref _settingImg, value, "SettingImg"); }
        }

        private int _signalLevel;
        public int SignalLevel
        {
            get { return _signalLevel; }
            set { SetProperty(ref _signalLevel, value, "SignalLevel"); }
        }

        private BitmapImage _signalLevelImg;
        public BitmapImage SignalLevelImg
        {
            get { return _signalLevelImg; }
            set { SetProperty(ref _signalLevelImg, value, "SignalLevelImg"); }
        }

        private Visibility _connectedVisibility = Visibility.Collapsed;
        private Visibility _connectingVisibility = Visibility.Collapsed;
        /// <summary>
        /// Default path built from the executable's folder; the constructors here never replace it,
        /// so it keeps this value unless StateImagePath is assigned from outside.
        /// </summary>
        private string _stateImagePath = System.Windows.Forms.Application.StartupPath + "\\Images\\Connecting.gif";
        private string _security;

        public Visibility ConnectedVisibility
        {
            get { return _connectedVisibility; }
            set { SetProperty(ref _connectedVisibility, value, "ConnectedVisibility"); }
        }

        public Visibility ConnectingVisibility
        {
            get { return _connectingVisibility; }
            set { SetProperty(ref _connectingVisibility, value, "ConnectingVisibility"); }
        }

        private AccessPointState _state;

        public AccessPointState State
        {
            get { return _state; }
            // Runs JugeWifiState before storing the value, so the visibility and colour changes
            // are raised before the State notification; Security and the icons are not recomputed
            // here.
            set {
                JugeWifiState(value);
                SetProperty(ref _state, value, "State");
            }
        }
        /// <summary>
        /// Starts white so a row made with the parameterless constructor still has readable text.
        /// </summary>
        private Brush _textColor = new SolidColorBrush(Colors.White);

        public Brush TextColors
        {
            get { return _textColor; }
            set { SetProperty(ref _textColor, value, "TextColors"); }
        }

        #endregion
        #region ICommand

        public ICommand SettingClick
        {
            // A new always-enabled command object is created on every read of the property.
            get { return new DelegateCommand<object>(OnSettingClick, arg => true); }
        }

        /// <summary>
        /// 打开该WIFI的IP配置窗口
        /// </summary>
        public void OnSettingClick(object obj)
        {
            // The dialog is created first so that its DataContext already holds the view model
            // that gets filled in below.
            WifiIPConfig wifiIP = new WifiIPConfig();
            // Direct cast, so a DataContext of any other type throws InvalidCastException.
            WifiIPConfigViewModel wifiVM = (WifiIPConfigViewModel)wifiIP.DataContext;
            wifiVM.Sn = this.Sn;
            // Passes the display caption built by ConverToShowSecurity, including its status
            // prefix and comma separators, not the raw security string.
            wifiVM.Security = this.Security;
            wifiVM.Ssid = this.Name;
            // Loaded runs only after Sn, Security and Ssid are set, so it sees this network's
            // values.
            wifiVM.Loaded.Execute(null);
            // Modal call; it blocks until the dialog closes.
            wifiIP.ShowDialog();
        }

        #endregion

        #region 构造函数
        /// <summary>
        /// Leaves every field at its default, so no icons are loaded and Name, Sn and Security are
        /// null.
        /// </summary>
        public WifiConfigInfo()
        {
        }
        /// <summary>
        /// Takes the same values that the properties expose; the parameter named _signalLevel
        /// shadows the field, so SignalLevel is set through its property.
        /// </summary>
        public WifiConfigInfo(string sn, string name, string locked, int _signalLevel, string security, AccessPointState state)
        {
            _sn = sn;
            Name = name;
            Locked = locked;
            SignalLevel = _signalLevel;
            // Writes the backing fields directly, so no change notification is raised for Security
            // or State during construction.
            _security = ConverToShowSecurity(security, state);
            _state = state;
            // Called explicitly because writing _state directly skips the State setter that would
            // otherwise run it.
            JugeWifiState(state);
            // Must follow the Locked assignment, since the property value is what gets tested.
            UpdateLockStateImg(Locked);
            UpdateSettingImg(state == AccessPointState.Connected);
            UpdateSignalIntensityImg(SignalLevel);
        }

        /// <summary>
        /// Builds the caption as a localized status text followed by the security string. For
        /// example, state Saved with security "WPA:WPA2" gives the ScreenCtl_WifiConfig_Configured
        /// text followed by "WPA,WPA2".
        /// </summary>
        private string ConverToShowSecurity(string security, AccessPointState state)
        {
            string showSecurity = "";
            // None, and any state not listed, adds no prefix, leaving only the security text.
            switch (state)
            {
                case AccessPointState.None:
                    break;
                case AccessPointState.Saved:
                    showSecurity += ResourceDictionaryManager.GetResource("ScreenCtl_WifiConfig_Configured");
                    break;
                case AccessPointState.Associating:
                    showSecurity += ResourceDictionaryManager.GetResource("ScreenCtl_WifiConfig_Connecting");
                    break;
                case AccessPointState.Authenticating:
                    showSecurity += ResourceDictionaryManager.GetResource("ScreenCtl_WifiConfig_Authoring");
                    break;
                case AccessPointState.Gettingipaddress:
                    showSecurity += ResourceDictionaryManager.GetResource("ScreenCtl_WifiConfig_ObtainingIpAddress");
                    break;
                case AccessPointState.Connected:
                    showSecurity += ResourceDictionaryManager.GetResource("ScreenCtl_WifiConfig_Connected");
                    break;
                case AccessPointState.IncorrectPassword:
                    showSecurity += ResourceDictionaryManager.GetResource("ScreenCtl_WifiConfig_PasswordError");
                    break;
                case AccessPointState.Failure:
                    showSecurity += ResourceDictionaryManager.GetResource("ScreenCtl_WifiConfig_OtherFailed");
                    break;
                case AccessPointState.DisConnected:
                    showSecurity += ResourceDictionaryManager.GetResource("ScreenCtl_WifiConfig_Disconnected");
                    break;
                case AccessPointState.DisConnecting:
                    showSecurity += ResourceDictionaryManager.GetResource("ScreenCtl_WifiConfig_Disconnecting");
                    break;

            }
            // Each colon becomes a comma; a null security throws here, because Replace is called
            // on it.
            return showSecurity + security.Replace(':', ',');
        }


        /// <summary>
        /// 更新锁定图片
        /// </summary>
        private void UpdateLockStateImg(string locked)
        {
            // When the network reports "NONE", LockImg is left as it was, which is null for a new
            // instance.
            if (locked == LOCKTYPE)
            {
            }
            else
            {
                string tem = this.LOCKIMAGE;
                // Any theme other than "Default" uses the same file name under Images2 instead of
                // Images.
                if (Views.Themes.ThemeManager.SelectTheme != "Default")
                    tem = LOCKIMAGE.Replace("Themes/Images/ScreenCtrl/NetWorkConfig", "Themes/Images2/ScreenCtrl/NetWorkConfig");
                this.LockImg = new BitmapImage(new Uri(tem, UriKind.RelativeOrAbsolute));
            }
        }
        /// <summary>
        /// 更新设置图片
        /// </summary>

        private void UpdateSettingImg(bool connected)
        {
            // Only connected networks get a setting icon, and that path gets no theme swap;
            // otherwise SettingImg stays null.
            if (connected)
            {
                this.SettingImg = new BitmapImage(new Uri(SETTINGIMAGE, UriKind.RelativeOrAbsolute));
            }
        }

        /// <summary>
        /// 更新信号强度图片
        /// </summary>

        private void UpdateSignalIntensityImg(int signalLevel)
        {
            string tem = "";
            // Levels 0 to 4 map to wifi_0 through wifi_4. Any other value, such as 5 or -1,
            // matches no case and leaves SignalLevelImg unchanged. For example, 3 loads
            // wifi_3.png, or its Images2 copy under a non-default theme.
            switch (signalLevel)
            {
                case 0:
                    tem = WIFIFIRSTLEVEL;
                    if (Views.Themes.ThemeManager.SelectTheme != "Default")
                        tem = WIFIFIRSTLEVEL.Replace("Themes/Images/ScreenCtrl/NetWorkConfig", "Themes/Images2/ScreenCtrl/NetWorkConfig");
                    this.SignalLevelImg = new BitmapImage(new Uri(tem, UriKind.RelativeOrAbsolute));
                    break;
                case 1:
                    tem = WIFISECONDLEVEL;
                    if (Views.Themes.ThemeManager.SelectTheme != "Default")
                        tem = WIFISECONDLEVEL.Replace("Themes/Images/ScreenCtrl/NetWorkConfig", "Themes/Images2/ScreenCtrl/NetWorkConfig");
                    this.SignalLevelImg = new BitmapImage(new Uri(tem, UriKind.RelativeOrAbsolute));
                    break;
                case 2:
                    tem = WIFITHIRDLEVEL;
                    if (Views.Themes.ThemeManager.SelectTheme != "Default")
                        tem = WIFITHIRDLEVEL.Replace("Themes/Images/ScreenCtrl/NetWorkConfig", "Themes/Images2/ScreenCtrl/NetWorkConfig");
                    this.SignalLevelImg = new BitmapImage(new Uri(tem, UriKind.RelativeOrAbsolute));

                    break;
                case 3:
                    tem = WIFIFORTHLEVEL;
                    if (Views.Themes.ThemeManager.SelectTheme != "Default")
                        tem = WIFIFORTHLEVEL.Replace("Themes/Images/ScreenCtrl/NetWorkConfig", "Themes/Images2/ScreenCtrl/NetWorkConfig");
                    this.SignalLevelImg = new BitmapImage(new Uri(tem, UriKind.RelativeOrAbsolute));
                    break;
                case 4:
                    tem = WIFIFIFTHLEVEL;
                    if (Views.Themes.ThemeManager.SelectTheme != "Default")
                        tem = WIFIFIFTHLEVEL.Replace("Themes/Images/ScreenCtrl/NetWorkConfig", "Themes/Images2/ScreenCtrl/NetWorkConfig");
                    this.SignalLevelImg = new BitmapImage(new Uri(tem, UriKind.RelativeOrAbsolute));
                    break;
            }

        }
        #endregion
        #region 对WIFI状态进行维护
        /// <summary>
        /// Public so that it can be run outside the State setter. It does not change State,
        /// Security or the icons.
        /// </summary>
        public void JugeWifiState(AccessPointState state)
        {
            switch (state)
            {
                // Connected shows only the connected marker and draws the text in blue (RGB 66,
                // 145, 240).
                case AccessPointState.Connected:
                    ConnectedVisibility = Visibility.Visible;
                    ConnectingVisibility = Visibility.Collapsed;
                    TextColors = new SolidColorBrush(Color.FromRgb(66, 145, 240));
                    break;
                // Associating is the only state that shows the connecting marker; states such as
                // Authenticating and Gettingipaddress fall to the default branch.
                case AccessPointState.Associating:
                    ConnectingVisibility = Visibility.Visible;
                    ConnectedVisibility = Visibility.Collapsed;
                    TextColors = new SolidColorBrush(Colors.White);
                    break;
                // Every other state hides both markers and restores white text, undoing a previous
                // Connected or Associating look.
                default:
                    ConnectedVisibility = Visibility.Collapsed;
                    ConnectingVisibility = Visibility.Collapsed;
                    TextColors = new SolidColorBrush(Colors.White);
                    break;
            }
        }
        #endregion
    }
}
