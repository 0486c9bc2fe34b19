/*
 * Bindable record for one APN entry on a screen: carrier, APN, proxy, MMS and MCC/MNC fields,
 * authentication and protocol settings, plus UI state flags. Every connection setting, ports
 * included, is stored as text, and each setter goes through ViewModelBase.SetProperty. Display
 * state covers whether the entry is in use, needs updating or can be deleted, and which connection
 * image is shown. ConnectedVisibility and ConnectingVisibility start collapsed, and IsCanDelete
 * starts true.
 */
using Evtavo.Platform.Global;
using Evtavo.Platform.ViewModel;
using System.Windows;

namespace Evtavo.Platform.BLL.Screen.ScreenCtrl.NetWorkConfigManage.Model
{
    public class APNInfo : ViewModelBase
    {
        private bool _isNeedUpdate;
        public bool IsNeedUpdate
        {
            get { return _isNeedUpdate; }
            set { SetProperty(ref _isNeedUpdate, value); }
        }

        private string _id;
        public string Id
        {
            get { return _id; }
            set { SetProperty(ref _id, value); }
        }

        private string _carrierName;
        public string CarrierName
        {
            get { return _carrierName; }
            set { SetProperty(ref _carrierName, value); }
        }

        private string _apn;
        public string Apn
        {
            get { return _apn; }
            set { SetProperty(ref _apn, value); }
        }

        private string _proxy;
        public string Proxy
        {
            get { return _proxy; }
            set { SetProperty(ref _proxy, value); }
        }

        private string _port;
        public string Port
        {
            get { return _port; }
            set { SetProperty(ref _port, value); }
        }

        private string _user;
        public string User
        {
            get { return _user; }
            set { SetProperty(ref _user, value); }
        }
        
        private string _password;
        public string Password
        {
            get { return _password; }
            set { SetProperty(ref _password, value); }
        }

        private string _server;
        public string Server
        {
            get { return _server; }
            set { SetProperty(ref _server, value); }
        }

        private string _mmsc;
        public string Mmsc
        {
            get { return _mmsc; }
            set { SetProperty(ref _mmsc, value); }
        }

        private string _mmsproxy;
        public string Mmsproxy
        {
            get { return _mmsproxy; }
            set { SetProperty(ref _mmsproxy, value); }
        }

        private string _mmsPort;
        public string MmsPort
        {
            get { return _mmsPort; }
            set { SetProperty(ref _mmsPort, value); }
        }

        private string _mcc;
        public string Mcc
        {
            get { return _mcc; }
            set { SetProperty(ref _mcc, value); }
        }
        
        private string _mnc;
        public string Mnc
        {
            get { return _mnc; }
            set { SetProperty(ref _mnc, value); }
        }

        private string _authType;
        public string AuthType
        {
            get { return _authType; }
            set { SetProperty(ref _authType, value); }
        }

        private string _type;
        public string Type
        {
            get { return _type; }
            set { SetProperty(ref _type, value); }
        }

        private string _protocol;
        public string Protocol
        {
            get { return _protocol; }
            set { SetProperty(ref _protocol, value); }
        }

        private string _apnroamingProtocol;
        public string ApnroamingProtocol
        {
            get { return _apnroamingProtocol; }
            set { SetProperty(ref _apnroamingProtocol, value); }
        }

        /// <summary>
        /// Whether the entry is user defined; IsUserDefinedSoft also reads this field.
        /// </summary>
        private bool _isUserDefine;
        public bool IsUserDefined
        {
            get { return _isUserDefine; }
            set
            {
                SetProperty(ref _isUserDefine, value);
            }
        }

        private bool _isUserDefineSoft = false;
        /// <summary>
        /// Derived on read: true when the entry is user defined or
        /// GlobalVariable.IsModifyUserDefine is set. For example, an entry with IsUserDefined false
        /// reads true here while that global flag is on, and false once it is off.
        /// </summary>
        public bool IsUserDefinedSoft
        {
            get { return _isUserDefine || GlobalVariable.IsModifyUserDefine; }
            set
            {
                SetProperty(ref _isUserDefineSoft, value);
            }
        }

        private bool _isUsed;
        public bool IsUsed
        {
            get { return _isUsed; }
            set { SetProperty(ref _isUsed, value); }
        }

        /// <summary>
        /// Path of the connection-state image; the constructor points it at the connecting
        /// animation, and callers can replace it.
        /// </summary>
        private string _stateImagePath ;
        public string StateImagePath
        {
            get
            {
                return _stateImagePath;
            }

            set { SetProperty(ref _stateImagePath, value); }
        }


        private Visibility _connectedVisibility = Visibility.Collapsed;
        /// <summary>
        /// 显示连接绿色图片
        /// </summary>
        public Visibility ConnectedVisibility
        {
            get { return _connectedVisibility; }
            set
            {
                SetProperty(ref _connectedVisibility, value);
            }
        }

        private Visibility _connectingVisibility = Visibility.Collapsed;
        /// <summary>
        /// 显示连接中图片
        /// </summary>
        public Visibility ConnectingVisibility
        {
            get { return _connectingVisibility; }
            set
            {
                SetProperty(ref _connectingVisibility, value);
            }
        }

        private bool _isCanDelete = true;
        public bool IsCanDelete
        {
            get { return _isCanDelete; }
            set { SetProperty(ref _isCanDelete, value); }
        }

        public APNInfo()
        {
            // StartupPath is the folder of the running executable, so for an app in C:\App this
            // gives C:\App\Images\Connecting.gif; the image must ship in an Images folder beside
            // the executable.
            StateImagePath = System.Windows.Forms.Application.StartupPath + "\\Images\\Connecting.gif";
        }
    }
}
