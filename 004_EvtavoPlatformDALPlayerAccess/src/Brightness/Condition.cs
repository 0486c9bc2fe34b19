using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Evtavo.Platform.DAL.Player.Access.Brightness
{
    /// <summary>
    /// 时间条件
    /// </summary>
    [DataContract()]
    public class Condition
    {
        /// <summary>
        /// 时间条件的类型
        /// </summary>
        [DataMemberAttribute(Name = "type")]
        public ConditionType Type { get; set; }

        /// <summary>
        /// 实现Quartz.NET定时锁应用的七位定时器工作表达式
        /// </summary>
        [DataMemberAttribute(Name = "cron")]
        public List<string> Cron { get; set; }

        /// <summary>
        /// 亮度线性变换参数
        /// 存储的shumu
        /// 0：线性变换偏移量
        /// 1：1/亮度变换比
        /// </summary>
        [DataMemberAttribute(Name = "args")]
        public List<float> Args { get; set; }

        /// <summary>
        /// 根据环境光变换的段数，每段数据包含起始环境光值和结束环境光值
        /// </summary>
        [DataMemberAttribute(Name="segments")]
        public List<Segment> Segments { get; set; }

        /// <summary>
        /// 指定是否启用时间条件结构
        /// </summary>
        [DataMemberAttribute(Name="enable")]
        public bool IsConditionEnable { get; set; }

        [DataMemberAttribute(Name = "startTime")]
        public string StartTime { get; set; }

        [DataMemberAttribute(Name = "endTime")]
        public string EndTime { get; set; }

        [DataMemberAttribute(Name = "opticalFailureInfo")]
        public OpticalFailureInfo OpticalFailureInfo { get; set; }

        /// <summary>
        /// The name callers set the type under (FloatCondition's); it is Type.
        /// </summary>
        public ConditionType ConditionType
        {
            get { return Type; }
            set { Type = value; }
        }

        /// <summary>
        /// The lists start empty so callers can add to them, as in FloatCondition.
        /// </summary>
        public Condition()
        {
            Args = new List<float>();
            Segments = new List<Segment>();
            Cron = new List<string>();
            OpticalFailureInfo = new OpticalFailureInfo();
        }
    }
}
