/*
 * Data contracts for time settings. TZInfo carries a time zone name and a GMT string under the
 * keys timeZone and gmt, and DSTInfo carries a daylight saving flag and a time offset value.
 */
using System;
using System.Runtime.Serialization;

namespace Evtavo.Platform.DAL.Player.Access.Sysset
{
    /// <summary>
    /// 系统时间数据
    /// </summary>
    [DataContract]
    public class TZInfo
    {
        /// <summary>
        /// Public and also the backing store of TimeZone, so writing either one changes what the
        /// other returns.
        /// </summary>
        public string timeZone;
        private string _gmt;
        [DataMember(Name = "timeZone")]
        public string TimeZone
        {
            get { return timeZone; }
            set
            {
                timeZone = value;               
            }
        }
        [DataMember(Name = "gmt")]
        public string Gmt
        {
            get { return _gmt; }
            set
            {
                _gmt = value;
            }
        }
    }
    /// <summary>
    /// 修改系统时间数据
    /// </summary>
    [DataContract]
    public class DSTInfo
    {
        /// <summary>
        /// 是否使用夏令时
        /// </summary>
        [DataMember(Name = "isUseDayLightTime")]
        public bool IsUseDayLightTime { get; set; }

        [DataMember(Name = "timeOffsetValue")]
        public long TimeOffsetValue { get; set; }
    }
}
