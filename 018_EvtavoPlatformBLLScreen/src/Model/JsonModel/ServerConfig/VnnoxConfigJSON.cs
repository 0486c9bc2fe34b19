/*
 * Models for binding a terminal to a cloud server: VnnoxConfigJSON holds the address, account,
 * chosen player and read-back state, while the other classes describe the requests and replies of
 * the server's REST calls. Each reply class inherits the status list from StandardStatus, and the
 * player replies add a data part holding either the token and players or identifier strings.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Evtavo.Platform.Model.JsonModel.ServerConfig
{
    /// <summary>
    /// 云服务器绑定信息（界面填写，或从终端读回）
    /// </summary>
    public class VnnoxConfigJSON
    {
        public string BaseUrl { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public bool IsBind { get; set; }
        public string ErrorDescription { get; set; }
        public string ServerPlayerName { get; set; }
        /// <summary>
        /// Data and SelectedPlayer start as empty objects rather than null, so their members can be
        /// read before any server reply arrives.
        /// </summary>
        public PlayerJSONData Data { get; set; } = new PlayerJSONData();
        public PlayerJSON SelectedPlayer { get; set; } = new PlayerJSON();

        /// <summary>
        /// 从终端读取完成
        /// </summary>
        public bool IsComplete { get; set; }
        public bool IsFailed { get; set; }

        /// <summary>
        /// 终端未绑定：清空读回的绑定信息
        /// </summary>
        public void DataReset()
        {
            // The read-back flags IsComplete and IsFailed are left as they are; only the binding
            // data is cleared, with fresh empty Data and SelectedPlayer instead of null.
            IsBind = false;
            ErrorDescription = null;
            BaseUrl = null;
            ServerPlayerName = null;
            UserName = null;
            Password = null;
            Data = new PlayerJSONData();
            SelectedPlayer = new PlayerJSON();
        }
    }

    /// <summary>
    /// 云端播放器
    /// </summary>
    public class PlayerJSON
    {
        public string Identifier { get; set; }
        public string Name { get; set; }
        public bool IsUsed { get; set; }
        public string PlayerIdentifier { get; set; }
    }

    /// <summary>
    /// 云端令牌及播放器列表
    /// </summary>
    public class PlayerJSONData
    {
        public string Token { get; set; }
        public List<PlayerJSON> PlayerList { get; set; } = new List<PlayerJSON>();
    }

    /// <summary>
    /// /Rest/Players 的查询条件
    /// </summary>
    public class GetPlayerInfo
    {
        [JsonProperty("username")]
        public string UserName { get; set; }

        [JsonProperty("password")]
        public string Password { get; set; }
    }

    /// <summary>
    /// 云端应答的状态 {"status":[10000]}
    /// </summary>
    public class StandardStatus
    {
        /// <summary>
        /// The server's codes come as a list, for example [10000]; it stays null when the reply has
        /// no status key.
        /// </summary>
        [JsonProperty("status")]
        public List<int> Status { get; set; }
    }

    /// <summary>
    /// /Rest/Host 的应答
    /// </summary>
    public class ServerCheckJSON : StandardStatus
    {
    }

    /// <summary>
    /// /Rest/Players 的应答
    /// </summary>
    public class GetPlayerResponseJson : StandardStatus
    {
        [JsonProperty("data")]
        public PlayerJSONData Data { get; set; }
    }

    /// <summary>
    /// /Rest/playerIdentifier 的应答
    /// </summary>
    public class PlayerIdentifierData : StandardStatus
    {
        [JsonProperty("data")]
        public PlayerIdentifierList Data { get; set; }
    }

    public class PlayerIdentifierList
    {
        [JsonProperty("identifierList")]
        public List<string> IdentifierList { get; set; }
    }
}
