/*
 * Data contracts for the payload a terminal receives when it is bound to a cloud server.
 * ServerInfo carries the server base URL and the account, and nests a ServerPlayerList. That list
 * holds the cloud token and PlayerInfo entries. The DataMember names fix the JSON keys, so
 * renaming a C# property keeps the wire format, but changing a Name string changes it.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Evtavo.Platform.DAL.Player.Access.Vnnox
{
    /// <summary>
    /// 绑定云服务器时下发给终端的信息（GW /terminal/core/v1/vnnox/bind）
    /// </summary>
    [DataContract]
    public class ServerInfo
    {
        [DataMember(Name = "baseUrl")]
        public string BaseUrl { get; set; }

        [DataMember(Name = "username")]
        public string Username { get; set; }

        [DataMember(Name = "password")]
        public string Password { get; set; }

        [DataMember(Name = "data")]
        public ServerPlayerList ServerMessage { get; set; }
    }

    /// <summary>
    /// 云端令牌及所绑定的播放器
    /// </summary>
    [DataContract]
    public class ServerPlayerList
    {
        [DataMember(Name = "token")]
        public string Token { get; set; }

        /// <summary>
        /// Starts as an empty list for objects built in code.
        /// </summary>
        [DataMember(Name = "playerList")]
        public List<PlayerInfo> PlayerList { get; set; } = new List<PlayerInfo>();
    }

    /// <summary>
    /// 云端的一个播放器
    /// </summary>
    [DataContract]
    public class PlayerInfo
    {
        [DataMember(Name = "identifier")]
        public string Identifier { get; set; }

        [DataMember(Name = "name")]
        public string Name { get; set; }

        [DataMember(Name = "isUsed")]
        public bool IsUsed { get; set; }

        [DataMember(Name = "playerIdentifier")]
        public string PlayerIdentifier { get; set; }
    }
}
