/*
 * Configures network time correction with an enable flag and a server string; CorrectTimeConfig
 * exposes it under the key ntp.
 */
using System.Runtime.Serialization;

namespace Evtavo.Platform.DAL.Player.Access.Time.Parameter
{
    [DataContract]
    public class Ndp
    {
        private bool _enable;

        /// <summary>
        /// 是否启用
        /// </summary>
        [DataMember(Name = "enable")]
        public bool Enable
        {
            get { return _enable; }
            set { _enable = value; }
        }

        /// <summary>
        /// The server is stored as given, and null or empty values are not rejected here.
        /// </summary>
        private string _server;

        /// <summary>
        /// ndp服务器
        /// </summary>
        [DataMember(Name = "server")]
        public string Server
        {
            get { return _server; }
            set { _server = value; }
        }
    }
}
