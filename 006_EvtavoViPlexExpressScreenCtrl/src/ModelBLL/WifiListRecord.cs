/*
 * Describes one Wi-Fi network seen by a terminal as a DBBaseModel record, tied to that terminal by
 * Sn. The properties pass straight through to their fields. A record is either built empty and
 * filled, or built in one step with the five-argument constructor.
 */
using Evtavo.Platform.Source.DBModel;

namespace Evtavo.ViPlex.Express.ScreenCtrl.ModelBLL {
    /// <summary>
    /// 数据Model类
    /// </summary>
    public class WifiListRecord:DBBaseModel {

        /// <summary>
        /// Sn唯一标识
        /// </summary>
        private string _sn;

        public string Sn {
            get { return _sn; }
            set { _sn = value; }
        }

        /// <summary>
        /// wifi网络名称
        /// </summary>
        private string _name;

        public string Name {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// wifi是否加密
        /// </summary>
        private string _locked;

        /// <summary>
        /// Stored as a string rather than a bool, so which values mean encrypted depends on
        /// whatever fills it.
        /// </summary>
        public string Locked {
            get { return _locked; }
            set { _locked = value; }
        }

        /// <summary>
        /// wifi信号强度
        /// </summary>
        private int _signalLevel;

        public int SignalLevel
        {
            get { return _signalLevel; }
            set { _signalLevel = value; }
        }

        /// <summary>
        /// 网络连接状态
        /// </summary>
        private int _state;

        public int State {
            get { return _state; }
            set { _state = value; }
        }

        public WifiListRecord() {
        }

        /// <summary>
        /// Copies each argument to its field unchanged. For example, (sn, "Lab", "1", 3, 0) gives
        /// Name "Lab", Locked "1", SignalLevel 3 and State 0.
        /// </summary>
        public WifiListRecord(string sn, string name, string locked, int signalLevel, int state) {
            this._sn = sn;
            this._name = name;
            this._locked = locked;
            this._signalLevel = signalLevel;
            this._state = state;
        }
    }
}
