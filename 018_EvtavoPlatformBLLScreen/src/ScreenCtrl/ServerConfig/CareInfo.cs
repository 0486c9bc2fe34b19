/*
 * A bindable view model for a server setup screen. It holds a list of server addresses, the
 * selected address, a user-defined URL, account and online state, proxy settings, and progress
 * flags. Every property stores its value in a backing field through SetProperty from
 * ViewModelBase, passing the property name as a string. Beyond that the class has no logic of its
 * own.
 */
using Evtavo.Platform.Model.JsonModel.ServerConfig;
using Evtavo.Platform.ViewModel;
using System.Collections.ObjectModel;
using System.Net.Sockets;

namespace Evtavo.Platform.BLL.Screen.ScreenCtrl.ServerConfig
{
    //创造服务器信息
    public class CareInfo : ViewModelBase
    {
        /// <summary>
        /// The handler takes no arguments, so AddCareServerEvent subscribers get no data with the
        /// notification.
        /// </summary>
        public delegate void AddCareServerHandler();
        public event AddCareServerHandler AddCareServerEvent;

        /// <summary>
        /// The list starts as an empty collection rather than null, so a bound list can iterate it
        /// at once.
        /// </summary>
        private ObservableCollection<ServerAddress> _urlList = new ObservableCollection<ServerAddress>();
        public ObservableCollection<ServerAddress> UrlList
        {
            get { return _urlList; }
            set
            {
                // Assigning a new collection raises a change for "UrlList". Adds and removes
                // inside the collection are reported by ObservableCollection itself.
                SetProperty(ref _urlList, value, "UrlList");
            }
        }

        private bool _careCreateFlag = true;

        /// <summary>
        /// The selection starts as a ServerAddress built from two empty strings and false, not
        /// null, so bindings to its members have an object to read.
        /// </summary>
        private ServerAddress _selectedUrl = new ServerAddress("", "", false);
        public ServerAddress SelectUrl
        {
            get { return _selectedUrl; }
            set
            {
                SetProperty(ref _selectedUrl, value, "SelectUrl");
            }
        }

        private string _userName;
        public string UserName
        {
            get { return _userName; }
            set
            {
                SetProperty(ref _userName, value, "UserName");
            }
        }
        /// <summary>
        /// IsOnline is nullable and starts as null, so it can hold a third state besides true and
        /// false.
        /// </summary>
        private bool? _isOnline;
        public bool? IsOnline
        {
            get { return _isOnline; }
            set
            {
                SetProperty(ref _isOnline, value, "IsOnline");
            }
        }

        private string _userDefinedUrl;
        public string UserDefinedUrl
        {
            get { return _userDefinedUrl; }
            set
            {
                SetProperty(ref _userDefinedUrl, value, "UserDefinedUrl");
            }
        }

        private bool _isConnect;
        public bool IsConnect
        {
            get
            {
                return _isConnect;
            }
            set
            {
                SetProperty(ref _isConnect, value, "IsConnect");
            }
        }

        private bool _isProxyEnable = false;
        public bool IsProxyEnable
        {
            get { return _isProxyEnable; }
            set
            {
                SetProperty(ref _isProxyEnable, value, "IsProxyEnable");
            }
        }

        /// <summary>
        /// Proxy addresses are kept in a separate list from UrlList, with the same empty-collection
        /// start.
        /// </summary>
        private ObservableCollection<ServerAddress> _proxyUrlList = new ObservableCollection<ServerAddress>();
        public ObservableCollection<ServerAddress> ProxyUrlList
        {
            get { return _proxyUrlList; }
            set
            {
                SetProperty(ref _proxyUrlList, value, "ProxyUrlList");
            }
        }

        /// <summary>
        /// The port is held as text, so nothing here checks that it is numeric or in range.
        /// </summary>
        private string _port;
        public string Port
        {
            get
            {
                return _port;
            }
            set
            {
                SetProperty(ref _port, value, "Port");
            }
        }

        private string _proxyUserName;
        public string ProxyUserName
        {
            get { return _proxyUserName; }
            set
            {
                SetProperty(ref _proxyUserName, value, "ProxyUserName");
            }
        }

        private string _proxyPassword;
        public string ProxyPassword
        {
            get { return _proxyPassword; }
            set
            {
                SetProperty(ref _proxyPassword, value, "ProxyPassword");
            }
        }

        /// <summary>
        /// IsComplete and IsFailed are independent flags, and nothing in this class keeps them
        /// mutually exclusive.
        /// </summary>
        private bool _isComplete;
        public bool IsComplete
        {
            get
            {
                return _isComplete;
            }
            set
            {
                SetProperty(ref _isComplete, value, "IsComplete");
            }
        }
        private bool _isFailed;
        public bool IsFailed
        {
            get
            {
                return _isFailed;
            }
            set
            {
                SetProperty(ref _isFailed, value, "IsFailed");
            }
        }
    }
}
