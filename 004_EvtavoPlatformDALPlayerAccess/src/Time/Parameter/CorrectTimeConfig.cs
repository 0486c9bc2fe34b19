/*
 * Bundles three time-correction sources (network, Lora and GPS) into one data contract; each part
 * stays null until it is assigned.
 */
using System.Runtime.Serialization;

namespace Evtavo.Platform.DAL.Player.Access.Time.Parameter
{
    [DataContract]
    public class CorrectTimeConfig
    {
        /// <summary>
        /// The wire key for this member is ntp, even though the type and property are named Ndp.
        /// </summary>
        private Ndp _ndp;

        /// <summary>
        /// ndp校时配置
        /// </summary>
        [DataMember(Name = "ntp")]
        public Ndp Ndp
        {
            get { return _ndp; }
            set { _ndp = value; }
        }

        private Lora _lora;

        /// <summary>
        /// Lora校时配置
        /// </summary>
        [DataMember(Name = "lora")]
        public Lora Lora
        {
            get { return _lora; }
            set { _lora = value; }
        }

        /// <summary>
        /// Gps has no data contract attributes, so its Enable property is serialized under its C#
        /// name.
        /// </summary>
        private Gps _gps;

        /// <summary>
        /// gps校时配置
        /// </summary>
        [DataMember(Name = "gps")]
        public Gps Gps
        {
            get { return _gps; }
            set { _gps = value; }
        }
    }
}
