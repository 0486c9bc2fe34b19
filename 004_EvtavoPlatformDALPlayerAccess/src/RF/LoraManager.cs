/*
 * Asks one terminal whether it has a LoRa module and returns the answer as LoraInfo through the
 * success callback. The what, action, type and route all come from shared constants, so only
 * TerminalRequest.Send decides the transport.
 */
using System;
using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Platform.Gateway;
using Evtavo.Public.Net.Tcp;
using System.Runtime.Serialization;

namespace Evtavo.Platform.DAL.Player.Access.RF
{
    /// <summary>
    /// 终端是否装有 LoRa 模块：网关（16674）GET Url.nvGetIsExistsLora，其他端口走 TCP 会话（SYSTEM_GET_RFINFO_REQUEST）。
    /// </summary>
    public class LoraManager
    {
        public IRequest GetLoraExisted(string sn, Action<ResultInfo<LoraInfo>> onSuccess, Action<ResultInfo<object>> onError, string ip, int port, string token, object obj = null)
        {
            // The type is 0 and the body is null, because the query carries no data.
            return TerminalRequest.Send<object, LoraInfo>(sn, (short)SystemMessageType.SYSTEM_GET_RFINFO_REQUEST, RequestCommand.Get, 0, "GET", Url.nvGetIsExistsLora, null,
                onSuccess, onError, obj, ip, port, token);
        }
    }

    [DataContract]
    public class LoraInfo
    {
        /// <summary>
        /// Binds the JSON key "existed" through the data-contract attributes, so the property name
        /// can differ from the key.
        /// </summary>
        [DataMember(Name = "existed")]
        public bool IsExisted { get; set; }
    }
}
