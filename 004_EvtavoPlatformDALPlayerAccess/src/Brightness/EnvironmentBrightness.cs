using System.Runtime.Serialization;

namespace Evtavo.Platform.DAL.Player.Access.Brightness
{
    /// <summary>
    /// 环境光亮度
    /// </summary>
    [DataContract()]
    public class EnvironmentBrightness
    {
        /// <summary>
        /// 检测到的环境光亮度
        /// </summary>
        [DataMemberAttribute(Name = "value")]
        public int Value { get; set; }
    }
}
