/*
 * Data contract for gradient test-pattern settings: a color, the number of gradient levels,
 * whether the pattern moves and at what speed and direction, the gradient mode and direction, and
 * a render type. The values are integers or a flag under camelCase keys.
 */
using System.Runtime.Serialization;

namespace Evtavo.Platform.DAL.Player.Access.SyveTra.TestScreen
{
    [DataContract]
    public class GradientColorInfo
    {
        /// <summary>
        /// 颜色
        /// </summary>
        [DataMember(Name = "color")]
        public int Color
        {
            get;
            set;
        }
        /// <summary>
        /// 渐变级数
        /// </summary>
        [DataMember(Name = "level")]
        public int Level
        {
            get;
            set;
        }
        /// <summary>
        /// 是否动态移动
        /// </summary>
        [DataMember(Name = "moveEnable")]
        public bool MoveEnable
        {
            get;
            set;
        }
        /// <summary>
        /// 动态移动速度
        /// </summary>
        [DataMember(Name = "speed")]
        public int Speed
        {
            get;
            set;
        }
        /// <summary>
        /// 动态移动方向
        /// </summary>
        [DataMember(Name = "moveDirection")]
        public int MoveDirection
        {
            // Direction and orientation values are raw integers with no range check here, so any
            // value reaches the serialized payload.
            get;
            set;
        }
        /// <summary>
        /// 渐变方式
        /// </summary>
        [DataMember(Name = "gradientOrientation")]
        public int GradientOrientation
        {
            get;
            set;
        }
        /// <summary>
        /// 渐变方向
        /// </summary>
        [DataMember(Name = "gradientDirection")]
        public int GradientDirection
        {
            get;
            set;
        }
        /// <summary>
        /// 渲染类型；2:渐变色；0：单色网格填充（网格颜色）；
        /// </summary>
        [DataMember(Name = "type")]
        public int type
        {
            // The property name is lowercase, unlike the others, but the key is type either way;
            // only the values 2 and 0 are described.
            get;
            set;
        }
    }
}
