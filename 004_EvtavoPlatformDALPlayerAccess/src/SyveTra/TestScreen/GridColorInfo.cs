/*
 * Data contract for grid test-pattern settings: line width and spacing, foreground and background
 * colors, a multiple flag with its multiple and grayscale ratio, an array of mixed colors, and
 * automatic movement with its speed. Every value is passed through without checks.
 */
using System;
using System.Runtime.Serialization;

namespace Evtavo.Platform.DAL.Player.Access.SyveTra.TestScreen
{
    [DataContract]
    public class GridColorInfo
    {
        /// <summary>
        /// 线宽
        /// </summary>
        [DataMember(Name = "lineWidth")]
        public int LineWidth
        {
            get;
            set;
        }
        /// <summary>
        /// 线间距
        /// </summary>
        [DataMember(Name = "lineInterval")]
        public int LineInterval
        {
            get;
            set;
        }
        /// <summary>
        /// 颜色
        /// </summary>
        [DataMember(Name = "fgColor")]
        public int Color
        {
            get;
            set;
        }
        /// <summary>
        /// 是否磨白
        /// </summary>
        [DataMember(Name = "isMultiple")]
        public Boolean IsMultiple
        {
            get;
            set;
        }
        /// <summary>
        /// 磨白倍数
        /// </summary>
        [DataMember(Name = "multiple")]
        public int Multiple
        {
            get;
            set;
        }
        /// <summary>
        /// 混色
        /// </summary>
        [DataMember(Name = "mixtureModColors")]
        public int[] MixtureModColors
        {
            get;
            set;
        }
        /// <summary>
        /// 磨白比
        /// </summary>
        [DataMember(Name = "grayscale")]
        public int GrayScale
        {
            get;
            set;
        }
        /// <summary>
        /// 移动速度
        /// </summary>
        [DataMember(Name = "autoSpeed")]
        public int AutoSpeed
        {
            get;
            set;
        }
        /// <summary>
        /// 是否自动移动
        /// </summary>
        [DataMember(Name = "isRuning")]
        public Boolean IsRuning
        {
            get;
            set;
        }
        /// <summary>
        /// 背景颜色
        /// </summary>
        [DataMember(Name = "bgColor")]
        public int BgColor
        {
            get;
            set;
        }
    }
}
