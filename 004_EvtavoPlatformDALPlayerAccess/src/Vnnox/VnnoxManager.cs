/*
 * Pushes and reads a terminal's server binding settings. The refresh method builds its own
 * ObjectRequest on the device's main business session. Both BindServer overloads and
 * GetVnnoxServerInfo hand the serial number, command codes, HTTP verb, URL and connection details
 * to TerminalRequest.Send and return what it returns.
 */
using System;
using Evtavo.Platform.Gateway;
using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Platform.DAL.Player.Access.Session;
using Evtavo.Public.Net.Tcp;

namespace Evtavo.Platform.DAL.Player.Access.Vnnox
{
    public class VnnoxManager : IVnnoxManager
    {
        /// <summary>
        /// 配置API给终端
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="config"></param>
        /// <param name="onSucess"></param>
        /// <param name="onError"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        public IRequest RefreshVnnoxConfigration(string sn, TerminalVnnoxConfig config,
            System.Action<ResultInfo<TerminalVnnoxConfig>> onSucess, System.Action<ResultInfo<TerminalVnnoxConfig>> onError, object obj = null)
        {
            // One ResultInfo is shared by both outcomes; success carries the reply only when it
            // casts to the config type, and otherwise t stays null but onSucess still fires.
            var result = new ResultInfo<TerminalVnnoxConfig>()
            {
                t = null,
                obj = obj,
                Sn = sn
            };
            var tempRequest = new ObjectRequest<TerminalVnnoxConfig, TerminalVnnoxConfig>((short)CommandKind.SetSystemConfig,
                (short)DataAction.Set,
                (short)CommandType.VnnoxConfig, 0, config,
                (o, c) =>
                {
                    var r = o as TerminalVnnoxConfig;
                    if (null != r)
                    {
                        result.t = r;
                    }
                    onSucess?.Invoke(result);
                },
                (description, errorCode) =>
                {
                    result.ErrorCode = errorCode;
                    if (null != description)
                        result.Description = description.errorDiscription;
                    onError?.Invoke(result);
                });
            // With no session, onError runs synchronously with ERROR_NO_SESSION and null is
            // returned; otherwise the queued request is returned.
            var queue = SessionGroupManager.Instance.MainBusinessSessionManager.GetRequestQueue(sn);
            if (null != queue)
            {
                queue.Add(tempRequest);
                return tempRequest;
            }
            else
            {
                result.Description = "SetCorrectTimeConfig() no session.";
                result.ErrorCode = SysDefine.ERROR_NO_SESSION;
                onError?.Invoke(result);
                return null;
            }
        }

        /// <summary>
        /// Supplies an empty ip and token and port -1, so TerminalRequest.Send receives no gateway
        /// address; obj has no default here, unlike the full overload.
        /// </summary>
        public IRequest BindServer(string sn, ServerInfo serverInfo, Action<ResultInfo<object>> onSuccess, Action<ResultInfo<object>> onError, object obj)
        {
            return BindServer(sn, serverInfo, onSuccess, onError, "", -1, "", obj);
        }

        /// <summary>
        /// 绑定云服务器：TCP 32（WHAT_PLAYER_BINDING）4/1，网关 PUT /terminal/core/v1/vnnox/bind
        /// </summary>
        public IRequest BindServer(string sn, ServerInfo serverInfo, Action<ResultInfo<object>> onSuccess, Action<ResultInfo<object>> onError, string ip, int port, string token, object obj = null)
        {
            // The request body is serverInfo and no typed reply is expected, so both callbacks
            // receive ResultInfo<object>.
            return TerminalRequest.Send<ServerInfo, object>(sn, Contract.WHAT_PLAYER_BINDING, Contract.ACTION_SET, 1, "PUT", Url.nvSetBindPlayer,
                serverInfo, onSuccess, onError, obj, ip, port, token);
        }

        /// <summary>
        /// 读终端的云服务器绑定：TCP 32/5/1，网关 GET /terminal/core/v1/vnnox/bind
        /// </summary>
        public IRequest GetVnnoxServerInfo(string sn, Action<ResultInfo<TerminalVnnoxConfig>> onSuccess, Action<ResultInfo<object>> onError, string ip, int port, string token, object obj = null)
        {
            // Sends no body; the reply is typed as TerminalVnnoxConfig for onSuccess, while errors
            // use ResultInfo<object>.
            return TerminalRequest.Send<object, TerminalVnnoxConfig>(sn, Contract.WHAT_PLAYER_BINDING, Contract.ACTION_GET, 1, "GET", Url.nvGetBindPlayer,
                null, onSuccess, onError, obj, ip, port, token);
        }
    }
}
