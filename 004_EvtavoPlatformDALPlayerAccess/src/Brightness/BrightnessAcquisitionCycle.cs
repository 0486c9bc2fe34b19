using System.Runtime.Serialization;

namespace Evtavo.Platform.DAL.Player.Access.Brightness
{
	/// <summary>
	/// 亮度采集周期设置信息
	/// </summary>
	[DataContractAttribute]
    public class BrightnessAcquisitionCycle
    {
        /// <summary>
        /// 周期(单位：秒)
        /// </summary>
        [DataMemberAttribute(Name = "period")]
        public int Period { get; set; }

        /// <summary>
        /// 采集个数
        /// </summary>
        [DataMemberAttribute(Name = "count")]
        public int Count { get; set; }
    }
}
