/*
 * Carries one terminal's network settings as a DBBaseModel record. It holds identity (Sn, alias,
 * timestamp), wired address settings, Wi-Fi access point name and password, and three on/off
 * values. Every property only reads and writes its backing field, and the setters neither check
 * values nor raise anything. Callers create the record with the empty constructor and fill it
 * property by property.
 */
using Evtavo.Platform.Source.DBModel;

namespace Evtavo.ViPlex.Express.ScreenCtrl.ModelBLL {
    /// <summary>
    /// 数据Model类
    /// </summary>
    public class NetworkConfigRecord:DBBaseModel {
        /// <summary>
        /// Sn唯一标识
        /// </summary>
        private string _sn;

        public string Sn {
            get { return _sn; }
            set { _sn = value; }
        }

        /// <summary>
        /// 终端昵称
        /// </summary>
        private string _terminalAlias;

        public string TerminalAlias {
            get { return _terminalAlias; }
            set { _terminalAlias = value; }
        }

        /// <summary>
        /// TerminalTimeStamp
        /// </summary>
        private string _terminalTimeStamp;

        /// <summary>
        /// The timestamp is kept as text, so any parsing or date comparison is left to callers, and
        /// ordering by it compares strings.
        /// </summary>
        public string TerminalTimeStamp {
            get { return _terminalTimeStamp; }
            set { _terminalTimeStamp = value; }
        }

        /// <summary>
        /// 动态主机配置协议是否开启
        /// </summary>
        private int _dhcpEnabled;

        /// <summary>
        /// Held as an int rather than a bool, so this class puts no limit on the value. The same
        /// holds for WifiEnabled and MobileNetworkEnabled.
        /// </summary>
        public int DhcpEnabled {
            get { return _dhcpEnabled; }
            set { _dhcpEnabled = value; }
        }

        /// <summary>
        /// ip
        /// </summary>
        private string _ip;

        /// <summary>
        /// Ip, Mask, Gateway and Dns are plain strings with no format check, so a malformed address
        /// is stored exactly as given.
        /// </summary>
        public string Ip
        {
            get { return _ip; }
            set { _ip = value; }
        }

        /// <summary>
        /// 掩码
        /// </summary>
        private string _mask;

        public string Mask {
            get { return _mask; }
            set { _mask = value; }
        }

        /// <summary>
        /// 网关
        /// </summary>
        private string _gateway;

        public string Gateway {
            get { return _gateway; }
            set { _gateway = value; }
        }

        /// <summary>
        /// 域名服务器DNS
        /// </summary>
        private string _dns;

        public string Dns {
            get { return _dns; }
            set { _dns = value; }
        }

        /// <summary>
        /// wifi名称
        /// </summary>
        private string _apName;

        public string ApName {
            get { return _apName; }
            set { _apName = value; }
        }

        /// <summary>
        /// wifi密码
        /// </summary>
        private string _apPassword;

        /// <summary>
        /// The password is held as an ordinary string, like every other field of the record.
        /// </summary>
        public string ApPassword {
            get { return _apPassword; }
            set { _apPassword = value; }
        }

        /// <summary>
        /// wifi是否开启
        /// </summary>
        private int _wifiEnabled;

        public int WifiEnabled {
            get { return _wifiEnabled; }
            set { _wifiEnabled = value; }
        }

        /// <summary>
        /// 移动网络是否启用
        /// </summary>
        private int _mobileNetworkEnabled;

        public int MobileNetworkEnabled {
            get { return _mobileNetworkEnabled; }
            set { _mobileNetworkEnabled = value; }
        }

        /// <summary>
        /// Leaves all strings null and all int values 0 until they are set.
        /// </summary>
        public NetworkConfigRecord() {
        }
    }
}
