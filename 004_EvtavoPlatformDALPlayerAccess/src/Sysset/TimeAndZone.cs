using System;
using System.Runtime.Serialization;

namespace Evtavo.Platform.DAL.Player.Access.Sysset
{
    /// <summary>
    /// With DataContract serialization only members marked DataMember are written, so the public
    /// fields above are sent only through their matching properties.
    /// </summary>
    [DataContract]
    public class TimeAndZone
    {
        /// <summary>
        /// UTC时间(单位：秒)
        /// </summary>
        public long utcTimeMillis;

        /// <summary>
        /// 时区
        /// </summary>
        public string timeZone;

        /// <summary>
        /// 时区（GMT类型，在TimeZoneInfo里面的Id）
        /// </summary>
        public string zoneOffset;

        /// <summary>
        /// 是否启用夏令时
        /// </summary>
        public bool dstEnable;

        /// <summary>
        /// 时区(格式如 GMT-05:00)
        /// </summary>
        private string _gmt;

        /// <summary>
        /// 是否启用时间偏移
        /// </summary>
        private bool _isTimeOffsetEnable;

        /// <summary>
        /// 开始时间
        /// </summary>
        private string _beginTime;

        /// <summary>
        /// 结束实现
        /// </summary>
        private string _endTime;

        /// <summary>
        /// 时间偏移值(单位：秒)
        /// </summary>
        private long _timeOffsetValue;

        /// <summary>
        /// utc时间（纳妙）
        /// </summary>
        [DataMember(Name = "utcTimeMillis")]
        public long UtcTimeMillis { get => utcTimeMillis; set => utcTimeMillis = value; }

        /// <summary>
        /// 时区原始字段需要传输
        /// </summary> 
        [DataMember(Name = "timeZone")]
        public string TimeZone { get => timeZone; set => timeZone = value; }

        /// <summary>
        /// 时区（后台格式传输需要）
        /// </summary> 
        [DataMember(Name = "gmt")]
        public string Gmt
        {
            get { return _gmt; }
            set { _gmt = value; }
        }

        /// <summary>
        /// 时间偏移开关
        /// </summary>
        [DataMember(Name = "isTimeOffsetEnable")]
        public bool IsTimeOffsetEnable
        {
            get { return _isTimeOffsetEnable; }
            set { _isTimeOffsetEnable = value; }
        }

        /// <summary>
        /// 查令时实现开始时间
        /// </summary>
        [DataMember(Name = "beginTime")]
        public string BeginTime
        {
            get { return _beginTime; }
            set { _beginTime = value; }
        }

        /// <summary>
        /// 查令时实现开始结束
        /// </summary>
        [DataMember(Name = "endTime")]
        public string EndTime
        {
            get { return _endTime; }
            set { _endTime = value; }
        }

        /// <summary>
        /// 时间偏移值
        /// </summary>
        [DataMember(Name = "timeOffsetValue")]
        public long TimeOffsetValue
        {
            get { return _timeOffsetValue; }
            set { _timeOffsetValue = value; }
        }
    }
}
