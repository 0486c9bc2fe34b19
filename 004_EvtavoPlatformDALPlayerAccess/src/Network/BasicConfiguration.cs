/*
 * Carries the three mobile-data switches of a mobile-network configuration, mapped to the wire
 * names mobileData, dataRoaming and enable4G.
 */
using System.Runtime.Serialization;

namespace Evtavo.Platform.DAL.Player.Access.Network
{
    /// <summary>
    /// 基本配置
    /// </summary>
    [DataContract]
    public class BasicConfiguration
    {
        /// <summary>
        /// 移动数据
        /// </summary>
        [DataMember(Name = "mobileData")]
        public bool MobleDataEnable { get; set; }

        /// <summary>
        /// 数据漫游
        /// </summary>
        [DataMember(Name = "dataRoaming")]
        public bool DataRoamingEnable { get; set; }

        /// <summary>
        /// 启用4G VoLTE
        /// </summary>
        [DataMember(Name = "enable4G")]
        public bool Enable4G { get; set; }

        /// <summary>
        /// This is the only constructor, so code that creates one must give all three switches in
        /// the order mobile data, roaming, then 4G.
        /// </summary>
        public BasicConfiguration(bool mobleDataEnable, bool dataRoaming, bool enable4G)
        {
            MobleDataEnable = mobleDataEnable;
            DataRoamingEnable = dataRoaming;
            Enable4G = enable4G;
        }
    }
}
