/*
 * Describes a server by type, IP, port and Guid, and joins these into a connection address in Url;
 * Port is kept as text, so nothing here checks it.
 */
using System;

namespace Evtavo.Platform.Hub.Server
{
    public class ServerModel
    {
        /// <summary>
        /// 服务器类型 Tcp:0 udp:1 WebSocket:2
        /// </summary>
        public ServerType Type { get; set; }

        /// <summary>
        /// IP
        /// </summary>
        public string Ip { get; set; }

        /// <summary>
        /// PORT
        /// </summary>
        public string Port { get; set; }

        /// <summary>
        /// GUid
        /// </summary>
        public Guid GId { get; set; }

        /// <summary>
        /// Url拼接
        /// </summary>

        public string Url
        {
            get
            {
                string link = null;
                // Only WebSocket sets a prefix; Tcp, Udp, Others and any unlisted byte value leave
                // link null.
                switch (Type)
                {
                    case ServerType.WebSocket:
                        link = "ws://";
                        break;
                    case ServerType.Tcp:
                        //暂时不做处理
                        break;
                    case ServerType.Udp:
                        //暂时不做处理
                        break;
                    case ServerType.Others:
                        //暂时不做处理
                        break;
                    default:
                        break;
                }
                return $"{link}{Ip}:{Port}";
            }
        }

    }
    /// <summary>
    /// 服务器类型
    /// </summary>
    public enum ServerType : byte
    {
        Tcp = 0,
        Udp = 1,
        WebSocket = 2,
        Others = 99
    }
}
