/*
 * A bindable model of one terminal's identity and version details for display. TerminalInfoBLL
 * reads Sn to find the terminal's connection record, then fills the product, version, MAC and FPGA
 * fields from firmware and software version replies. Display flags such as IsMacEnabled,
 * IsFpgaDisplay and IsNS2KDevice are derived there from those replies. Each property routes its
 * value through SetProperty from ViewModelBase, with the property name as a string.
 */
using Evtavo.Platform.Model.JsonModel.ServerConfig;
using Evtavo.Platform.ViewModel;
using System.Windows;

namespace Evtavo.Platform.BLL.Screen.ScreenCtrl.TerminalInfo.Model
{
    public class TerminalBLLInfo : ViewModelBase
    {
        /// <summary>
        /// This is the serial number. It must be set before TerminalInfoBLL.GetTerminalInfo runs,
        /// because that call looks up the screen's IP, port and token by this value.
        /// </summary>
        private string _sn;

        /// <summary>
        /// 终端的IP
        /// </summary>
        private string _ip;

        /// <summary>
        /// 注册地址
        /// </summary>
        private string _registAddress;

        /// <summary>
        /// 系统版本
        /// </summary>
        private string _systemVersion;

        /// <summary>
        /// 产品名称
        /// </summary>
        private string _productName;
        /// <summary>
        /// 终端主程序版本
        /// </summary>
        private string _softwareVersion;
        /// <summary>
        /// 终端屏幕管理软件
        /// </summary>
        private string _screenMgmtSoftwareVersion;
        /// <summary>
        /// 终端硬件管理软件
        /// </summary>
        private string _hardwareMgmtSoftwareVersion;
        /// <summary>
        /// 终端播放管理软件
        /// </summary>
        private string _playMgmtSoftwareVersion;
        /// <summary>
        /// 终端Log管理软件
        /// </summary>
        private string _logMgmtSoftwareVersion;

        /// <summary>
        /// This is filled only when the firmware reply carries a non-empty FPGA version, and it
        /// goes together with _isFpgaDisplay.
        /// </summary>
        private string _fpgaVersion;
        /// <summary>
        /// _mac and _wiredMac receive the same value from the firmware reply.
        /// </summary>
        private string _mac;
        private string _wiredMac;
        private string _wlanMac;
        private string _androidVersion;
        private string _mcuVersion;

        /// <summary>
        /// This is true only when ProductName exactly matches one of four product names checked in
        /// TerminalInfoBLL.
        /// </summary>
        private bool _isNS2KDevice;
        private string _softwareMenory;

        /// <summary>
        /// This is false when the firmware reply has no MAC. In that case Mac and WiredMac keep
        /// whatever they held before.
        /// </summary>
        private bool _isMacEnabled;
        private bool _isWiredMacEnabled;

        //是否显示FPGA版本
        private bool _isFpgaDisplay;

        /// <summary>
        /// This is the MAC shown when IsMacEnabled is true. The firmware reply writes it together
        /// with WiredMac.
        /// </summary>
        public string Mac
        {
            get { return _mac; }
            set
            {
                SetProperty(ref _mac, value, "Mac");
            }
        }

        public bool IsMacEnabled
        {
            get { return _isMacEnabled; }
            set
            {
                SetProperty(ref _isMacEnabled, value, "IsMacEnabled");
            }
        }

        /// <summary>
        /// TerminalInfoBLL sets this after each firmware reply by comparing ProductName with its
        /// fixed list.
        /// </summary>
        public bool IsNS2KDevice
        {
            get { return _isNS2KDevice; }
            set
            {
                SetProperty(ref _isNS2KDevice, value, "IsNS2KDevice");
            }
        }

        public bool IsWiredMacEnabled
        {
            get { return _isWiredMacEnabled; }
            set
            {
                SetProperty(ref _isWiredMacEnabled, value, "IsWiredMacEnabled");
            }
        }

        /// <summary>
        /// The serial number is the key shared with ScreenProtoStore and with TerminalInfoExtr.Sn.
        /// </summary>
        public string Sn
        {
            get { return _sn; }
            set
            {
                SetProperty(ref _sn, value, "Sn");
            }
        }

        public string Ip
        {
            get { return _ip; }
            set
            {
                SetProperty(ref _ip, value, "Ip");
            }
        }

        public string RegistAddress
        {
            get { return _registAddress; }
            set
            {
                SetProperty(ref _registAddress, value, "RegistAddress");
            }
        }

        public string SystemVersion
        {
            get { return _systemVersion; }
            set
            {
                SetProperty(ref _systemVersion, value, "SystemVersion");
            }
        }

        /// <summary>
        /// TerminalInfoBLL writes this and then compares it against fixed names, so the value it
        /// receives there must not be null.
        /// </summary>
        public string ProductName
        {
            get { return _productName; }
            set
            {
                SetProperty(ref _productName, value, "ProductName");

            }
        }

        /// <summary>
        /// This holds the terminal main program version from the firmware reply's
        /// TerminalMainVersion.
        /// </summary>
        public string SoftwareVersion
        {
            get { return _softwareVersion; }
            set
            {
                SetProperty(ref _softwareVersion, value, "SoftwareVersion");
            }
        }

        /// <summary>
        /// The memory figure is kept as text, so no unit or number format is enforced here.
        /// </summary>
        public string SoftwareMenory
        {
            get { return _softwareMenory; }
            set
            {
                SetProperty(ref _softwareMenory, value, "SoftwareMenory");
            }
        }

        /// <summary>
        /// This and the next three version properties are each filled from one package entry in the
        /// software version reply. A package missing from the reply leaves its property unchanged.
        /// </summary>
        public string ScreenMgmtSoftwareVersion
        {
            get { return _screenMgmtSoftwareVersion; }
            set
            {
                SetProperty(ref _screenMgmtSoftwareVersion, value, "ScreenMgmtSoftwareVersion");
            }
        }

        public string HardwareMgmtSoftwareVersion
        {
            get { return _hardwareMgmtSoftwareVersion; }
            set
            {
                SetProperty(ref _hardwareMgmtSoftwareVersion, value, "HardwareMgmtSoftwareVersion");
            }
        }

        public string PlayMgmtSoftwareVersion
        {
            get { return _playMgmtSoftwareVersion; }
            set
            {
                SetProperty(ref _playMgmtSoftwareVersion, value, "PlayMgmtSoftwareVersion");
            }
        }

        public string LogMgmtSoftwareVersion
        {
            get { return _logMgmtSoftwareVersion; }
            set
            {
                SetProperty(ref _logMgmtSoftwareVersion, value, "LogMgmtSoftwareVersion");
            }
        }

        public string FpgaVersion
        {
            get { return _fpgaVersion; }
            set
            {
                SetProperty(ref _fpgaVersion, value, "FpgaVersion");
            }
        }

        /// <summary>
        /// When this is false, FpgaVersion was not written by the latest reply and may be stale or
        /// null.
        /// </summary>
        public bool IsFpgaDisplay
        {
            get { return _isFpgaDisplay; }
            set
            {
                SetProperty(ref _isFpgaDisplay, value, "IsFpgaDisplay");
            }
        }

        public string WiredMac
        {
            get { return _wiredMac; }
            set
            {
                SetProperty(ref _wiredMac, value, "WiredMac");
            }
        }

        /// <summary>
        /// The WLAN MAC comes from the firmware reply directly, without the null check applied to
        /// Mac.
        /// </summary>
        public string WlanMac
        {
            get { return _wlanMac; }
            set
            {
                SetProperty(ref _wlanMac, value, "WlanMac");
            }
        }

        /// <summary>
        /// AndroidVersion and McuVersion are copied from the firmware reply as given, including
        /// null.
        /// </summary>
        public string AndroidVersion
        {
            get { return _androidVersion; }
            set
            {
                SetProperty(ref _androidVersion, value, "AndroidVersion");
            }
        }

        public string McuVersion
        {
            get { return _mcuVersion; }
            set
            {
                SetProperty(ref _mcuVersion, value, "McuVersion");
            }
        }
    }
}
