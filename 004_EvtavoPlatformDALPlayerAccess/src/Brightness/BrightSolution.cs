/*
 * Describes the ambient-light brightness policy that BrightnessAdjust reads and writes through the
 * AUTO_BRIGHT STATUS item, under lowercase contract names. Conditions and SegmentConfig start
 * non-null with either constructor, while Type, TimeStamp and, for the empty constructor, Source
 * stay null until assigned.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Evtavo.Platform.DAL.Player.Access.Common;

namespace Evtavo.Platform.DAL.Player.Access.Brightness
{
       /// <summary>
    /// 环境光变化时，引入亮度转换策略
    /// </summary>
    [DataContract()]
    public class BrightSolution
    {
        /// <summary>
        /// 生成数据类型定义
        /// 仅限Json传输使用
        /// </summary>
        [DataMemberAttribute(Name="type")]
        public string Type { get; set; }
        /// <summary>
        /// 生成Json数据来源
        /// 仅限Json传输使用
        /// </summary>
        [DataMemberAttribute(Name = "source")]
        public Source Source { get; set; }

        /// <summary>
        /// 指示是否启用自动亮度
        /// </summary>
        [DataMemberAttribute(Name = "enable")]
        public bool IsConditionsEnable { get; set; }

        /// <summary>
        /// Starts as an empty list so conditions can be added at once. The setter accepts null,
        /// which then replaces the list.
        /// </summary>
        private List<Condition> _conditions = new List<Condition>();
        /// <summary>
        /// 预设的时间段条件集合
        /// </summary>
        [DataMemberAttribute(Name = "conditions")]
        public List<Condition> Conditions
        {
            get { return _conditions; }
            set { _conditions = value; }
        } 

        /// <summary>
        /// Created by its initializer, which runs before either constructor body, so a new policy
        /// never has a null segment configuration.
        /// </summary>
        [DataMemberAttribute(Name = "segmentConfig")]
        public SegmentConfig SegmentConfig { get; set; } = new SegmentConfig();

        [DataMemberAttribute(Name = "timeStamp")]
        public string TimeStamp { get; set; }

        public BrightSolution(PlatFormType platFormType, PlatForm platForm)
        {
            // Only Source is filled from the two platform values. Every other member keeps its
            // default.
            Source = new Source(platFormType, platForm);
        }

        /// <summary>
        /// Leaves Source null, so a policy built this way sends no source unless one is assigned.
        /// </summary>
        public BrightSolution()
        {
        }
    }
}
