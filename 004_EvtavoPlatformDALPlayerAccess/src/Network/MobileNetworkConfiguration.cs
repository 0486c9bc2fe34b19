using System.Runtime.Serialization;

namespace Evtavo.Platform.DAL.Player.Access.Network
{
    /// <summary>
    /// 移动网络配置
    /// </summary>
    [DataContract]
    public class MobileNetworkConfiguration
    {
        /// <summary>
        /// 基本配置
        /// </summary>
        [DataMember(Name = "basicConfigs")]
        public BasicConfiguration BasicConfiguration { get; set; }

        /// <summary>
        /// 高级配置
        /// </summary>
        [DataMember(Name = "advanced")]
        public AdvancedConfiguration AdvancedConfiguration { get; set; }
    }
}
