/*
 * Holds a terminal's time-sync settings in a form for serialization. The DataMember names map the
 * keys enable, server and syncStatus onto Ntp, and lastMessageTime and status onto the nested
 * SyncStatus. Ntp owns one SyncStatus reference, and every property just reads or writes its
 * private backing field.
 */
using Newtonsoft.Json;
using System.Runtime.Serialization;
namespace
Evtavo.Platform.DAL.Player.Access.Time.Parameter
{
    /// <summary>
    /// 时间管理
    /// </summary>
    [DataContract]
    public class Ntp
    {
        /// <summary>
        /// 开关
        /// </summary>
        private bool _enable;
        /// <summary>
        /// 服务器
        /// </summary>
        private string _server;
        /// <summary>
        /// 同步信息
        /// </summary>
        private SyncStatus _syncStatus;


        /// <summary>
        /// 开关
        /// </summary>
        [DataMember(Name = "enable")]
        public bool Enable
        {
            get
            {
                return _enable;
            }

            set
            {
                _enable = value;
            }
        }
         /// <summary>
         /// 服务器
         /// </summary>
        [DataMember(Name="server")]
        public string Server
        {
            get
            {
                return _server;
            }

            set
            {
                _server = value;
            }
        }
        /// <summary>
        /// 同步信息
        /// </summary>
        [DataMember(Name = "syncStatus")]
        public SyncStatus SyncStatus
        {
            get
            {
                // When a payload has no syncStatus key, this stays at the default null, so callers
                // must check it before reading LastMessageTime or Status.
                return _syncStatus;
            }

            set
            {
                _syncStatus = value;
            }
        }
    }

    /// <summary>
    /// 同步信息
    /// </summary>
    [DataContract]
    public class SyncStatus
    {
        /// <summary>
        /// 最后同步时间
        /// </summary>
        private long _lastMessageTime;
        /// <summary>
        /// 状态
        /// </summary>
        private long _status;
        /// <summary>
        /// 最后同步时间
        /// </summary>
        [DataMember(Name = "lastMessageTime")]
        public long LastMessageTime
        {
            get
            {
                // The raw long from the payload is kept unchanged, with no conversion to a date
                // here, so callers decide how to interpret it.
                return _lastMessageTime;
            }

            set
            {
                _lastMessageTime = value;
            }
        }
        /// <summary>
        ///状态
        /// </summary>
        [DataMember(Name = "status")]
        public long Status
        {
            get
            {
                // This is a plain numeric code that is stored as received, with no range check.
                return _status;
            }

            set
            {
                _status = value;
            }
        }
    }
}
