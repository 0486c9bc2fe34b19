using System.Runtime.Serialization;

namespace Evtavo.Platform.DAL.Player.Access.Brightness
{
	/// <summary>
	/// 浮光失真设置信息
	/// </summary>
	[DataContractAttribute]
	public class FloatOpticalFailureInfo
	{
		/// <summary>
        /// 浮光失真开关
        /// </summary>
        [DataMemberAttribute(Name = "enable")]
        public bool Enable { get; set; }

        /// <summary>
        /// 稳光亮度
        /// </summary>
        [DataMemberAttribute(Name = "screenBrightness")]
        public float ScreenBrightness { get; set; }
	}
}
