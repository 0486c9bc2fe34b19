/*
 * Data contract for one segment of the float brightness settings, pairing an environment
 * brightness with a screen brightness under the JSON names environmentBrightness and
 * screenBrightness. The parameterless constructor leaves both at 0.
 */
using System.Runtime.Serialization;

namespace Evtavo.Platform.DAL.Player.Access.Brightness
{
	/// <summary>
	/// 浮光设置分段信息
	/// </summary>
	[DataContractAttribute]
    public class FloatSegment
    {
        /// <summary>
        /// 环境亮度
        /// </summary>
        [DataMemberAttribute(Name = "environmentBrightness")]
        public float EnvironmentBrightness { get; set; }

        /// <summary>
        /// 用户亮度
        /// </summary>
        [DataMemberAttribute(Name = "screenBrightness")]
        public float ScreenBrightness { get; set; }

        /// <summary>
        /// FloatSegment构造函数
        /// </summary>
        /// <param name="environmentBrightness">环境亮度</param>
        /// <param name="screenBrightness">用户亮度</param>
        public FloatSegment(float environmentBrightness, float screenBrightness)
        {
            // Both arguments are stored as given with no range check, so any float, including a
            // negative one, is kept.
            this.EnvironmentBrightness = environmentBrightness;
            this.ScreenBrightness = screenBrightness;
        }

        /// <summary>
        /// FloatSegment构造函数
        /// </summary>
        public FloatSegment()
        {
        }
    }
}
