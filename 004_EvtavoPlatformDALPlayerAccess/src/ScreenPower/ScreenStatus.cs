/*
 * Serializable screen power state message: a fixed type tag, a sender source and a state string,
 * each with a default, so a new instance serializes complete before any setter is called.
 */
using System.Runtime.Serialization;
using Evtavo.Platform.DAL.Player.Access.Common;
namespace Evtavo.Platform.DAL.Player.Access.ScreenPower
{
    [DataContract]
    /// <summary>
    /// 屏状态
    /// </summary>
    public class ScreenStatus
    {
        /// <summary>
        /// 类型
        /// </summary>
        [DataMember(Name = "type")]
        public string Type { get { return _type; } }

        /// <summary>
        /// Has no setter, so every instance serializes the same type tag.
        /// </summary>
        private string _type = "SCREENPOWER";

        /// <summary>
        /// 来源方
        /// </summary>
        [DataMember(Name = "source")]
        public Source Source
        {
            get { return _source; }
            set { _source = value; }
        }

        private Source _source = new Source();

        /// <summary>
        /// 状态
        /// </summary>
        [DataMember(Name = "state")]
        public string Status { get { return _status; } set { _status = value; } }
        private string _status = "OPEN";
    }
}
