/*
 * View models for the RF settings of a device. RFManageInfo holds the enable flag, mode, address,
 * channel and group id. It also holds two nested objects: SynchroEnable, a set of flags for what
 * gets synchronized, and SyncStatus, the last message time and status. Properties with backing
 * fields write through SetProperty from ViewModelBase. The constructor makes sure both nested
 * objects exist and sets starting values for address and channel.
 */
using Evtavo.Platform.ViewModel;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;

namespace Evtavo.Platform.DAL.Player.Access.RF
{
    [DataContract()]
    public class RFManageInfo : ViewModelBase
    {
        private bool _enable;
        [DataMember(Name = "enable")]
        public bool Enable
        {
            get { return _enable; }
            set { SetProperty(ref _enable, value); }

        }

        /// <summary>
        /// Mode, Address and Channel are auto-properties, so unlike the other members they skip
        /// SetProperty entirely.
        /// </summary>
        [DataMember(Name = "mode")]
        public RFModel Mode { get; set; }

        [DataMember(Name = "address")]
        public int Address { get; set; }

        [DataMember(Name = "channel")]
        public int Channel { get; set; }

        /// <summary>
        /// The field starts as "" so that a new instance reads as empty rather than null, given
        /// that the setter rejects null.
        /// </summary>
        private string _groupID = "";
        [DataMember(Name = "groupId")]
        public string GroupID
        {
            get { return _groupID; }
            set {
                //判断输入数据必须为数字和字母
                Regex regex = new Regex(@"^[a-zA-Z0-9]*$");
                // A value with any other character is dropped silently: the old value stays and no
                // error is raised. For example, "A1b2" is stored and "A-1" is ignored. A null
                // value is dropped the same way.
                if (value == null || !regex.IsMatch(value))
                {
                    return;
                }

                SetProperty(ref _groupID, value);
            }
        }

        private SynchroEnable _synchroEnable;
        /// <summary>
        /// The wire key is "regulation", not the property name. Renaming the property does not
        /// change the payload, but changing this Name does.
        /// </summary>
        [DataMember(Name = "regulation")]
        public SynchroEnable SynchroEnable
        {
            get { return _synchroEnable; }
            set { SetProperty(ref _synchroEnable,value); }
        }
        private int _retryCount;
        [DataMember(Name = "retryCount")]
        public int RetryCount
        {
            get { return _retryCount; }
            set { SetProperty(ref _retryCount, value); }
        }
        private int _interval;
        [DataMember(Name = "interval")]
        public int Interval
        {
            get { return _interval; }
            set { SetProperty(ref _interval, value); }
        }
        private SyncStatus _syncStatus;
        [DataMember(Name = "syncStatus")]
        public SyncStatus SyncStatus
        {
            get { return _syncStatus; }
            set { SetProperty(ref _syncStatus,value); }
        }

        /// <summary>
        /// Both nested objects are created up front, so a caller can set, for example,
        /// SynchroEnable.TimeEnable on a new instance without a null check. Address starts at 1 and
        /// Channel at 23.
        /// </summary>
        public RFManageInfo()
        {
            SyncStatus = new SyncStatus();
            SynchroEnable = new SynchroEnable();
            Address = 1;
            Channel = 23;
        }
    }

    [DataContract()]
    public class SynchroEnable : ViewModelBase
    {
        private bool _timeEnable;
        [DataMember(Name = "timeEnable")]
        public bool TimeEnable
        {
            get {return _timeEnable;}
            set {SetProperty(ref _timeEnable,value);}
        }

        private bool _brightnessEnable;
        [DataMember(Name = "brightnessEnable")]
        public bool BrightnessEnable
        {
            get { return _brightnessEnable; }
            set { SetProperty(ref _brightnessEnable, value); }
        }

        private bool _volumeEnable;
        [DataMember(Name = "volumeEnable")]
        public bool VolumeEnable
        {
            get { return _volumeEnable; }
            set { SetProperty(ref _volumeEnable, value); }
        }

        private bool _environmentalMonitoring;
        [DataMember(Name = "environmentalMonitoring")]
        public bool EnvironmentalMonitoring
        {
            get { return _environmentalMonitoring; }
            set { SetProperty(ref _environmentalMonitoring, value); }
        }
    }

    [DataContract()]
    public class SyncStatus : ViewModelBase
    {
        /// <summary>
        /// Both values are longs stored as received. No unit conversion or range check takes place.
        /// </summary>
        private long _lastMessageTime;
        [DataMember(Name = "lastMessageTime")]
        public long LastMessageTime
        {
            get { return _lastMessageTime; }
            set { SetProperty(ref _lastMessageTime, value); }
        }

        private long _status;
        [DataMember(Name = "status")]
        public long Status
        {
            get { return _status; }
            set { SetProperty(ref _status, value); }
        }
    }
}
