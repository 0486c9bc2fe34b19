/*
 * Configures Lora-based time correction with an enable flag, a mode, a numeric address and
 * channel, and a group identifier. Each is a plain property over a backing field, with no
 * validation.
 */
using System.Runtime.Serialization;

namespace Evtavo.Platform.DAL.Player.Access.Time.Parameter
{
    [DataContract]
    public class Lora
    {
        private bool _enable;

        /// <summary>
        /// 是否启用
        /// </summary>
        [DataMember(Name = "enable")]
        public bool Enable
        {
            get { return _enable; }
            set { _enable = value; }
        }

        private ModeType _mode;

        /// <summary>
        /// 模式(主/备)
        /// </summary>
        [DataMember(Name = "mode")]
        public ModeType Mode
        {
            get { return _mode; }
            set { _mode = value; }
        }

        /// <summary>
        /// Address and channel are ints taken as given; no range is checked here.
        /// </summary>
        private int _address;

        /// <summary>
        /// 通讯地址
        /// </summary>
        [DataMember(Name = "address")]
        public int Address
        {
            get { return _address; }
            set { _address = value; }
        }

        private int _channel;

        /// <summary>
        /// 通讯频道
        /// </summary>
        [DataMember(Name = "channel")]
        public int Channel
        {
            get { return _channel; }
            set { _channel = value; }
        }

        /// <summary>
        /// Unlike address and channel, the group identifier is a string, serialized as groupId, and
        /// it stays null until assigned.
        /// </summary>
        private string _groupID;
        [DataMember(Name = "groupId")]
        public string GroupID
        {
            get { return _groupID; }
            set { _groupID = value; }
        }
    }
}
