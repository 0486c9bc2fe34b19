/*
 * Reads and writes a terminal's VPN settings by one of two routes, chosen by port. Port 16674
 * sends an HTTP GET or POST to /terminal/emergency/v1/vpn/info through GatewayHttpRequest with the
 * given ip and token. Any other port queues an ObjectRequest on the device's system-settings
 * session. Both routes report results only through the callbacks, and both methods return either
 * null or the queued request, so a null return alone does not mean failure.
 */
using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Platform.DAL.Player.Access.Session;
using Evtavo.Public.Net.Tcp;
using Evtavo.Platform.DAL.Player.Access.VPN.Parameter;
using Evtavo.Platform.Gateway;
using Evtavo.Platform.JsonConvert;

namespace Evtavo.Platform.DAL.Player.Access.VPN
{
    public class VPNManager:IVPNManager
    {
       
        public IRequest GetVPNConfig(string sn, System.Action<ResultInfo<VPNConfigPara>> onSuccess,System.Action<ResultInfo<object>> onError, string ip,int port,string token,object obj = null)
        {
            ResultInfo<object> error = null;
            if (port == 16674)
            {
                // Gateway path: no session lookup happens and null is returned at once; the
                // outcome arrives later through the callbacks.
                GatewayHttpRequest.HttpGetRequestAsync("/terminal/emergency/v1/vpn/info", ip, port, token, (o, c) =>
                {
                    // The response text is parsed here; if it yields null, neither onSuccess nor
                    // onError fires.
                    var r = JsonConvert.iJsonConvert.DeserializeObject<VPNConfigPara>(o);
                    if (null != r)
                    {
                        var result = new ResultInfo<VPNConfigPara>()
                        {
                            t = r,
                            obj = obj,
                            Sn = sn
                        };
                        onSuccess?.Invoke(result);
                    }
                }, ((description, errorCode) =>
                {
                    error = new ResultInfo<object>()
                    {
                        t = null,
                        obj = obj,
                        Sn = sn,
                        ErrorCode = errorCode
                    };
                    if (null != description)
                    {
                        // The gateway route fills Description from description.ToString(), while
                        // the session route copies errorDiscription.
                        error.Description = description.ToString();
                    }

                    onError?.Invoke(error);
                }), "", "", -1, true, null);
                return null;
            }
            var tempRequest = new ObjectRequest<object, VPNConfigPara>((short)CommandKind.SetSystemConfig, 
                (short)DataAction.Get, 
                (short)CommandType.VpnConfig, 0, null,
                (o, c) =>
                {
                    // Same rule as the gateway path: a reply that is not a VPNConfigPara is
                    // dropped without any callback.
                    var r = o as VPNConfigPara;
                    if (null != r)
                    {
                        var result = new ResultInfo<VPNConfigPara>()
                        {
                            t = r,
                            obj = obj,
                            Sn = sn
                        };
                        onSuccess?.Invoke(result);
                    }
                },
                (description, errorCode) =>
                {
                    error = new ResultInfo<object>()
                    {
                        t = null,
                        obj = obj,
                        Sn = sn,
                        ErrorCode = errorCode
                    };
                    if (null != description)
                        error.Description = description.errorDiscription;
                    onError?.Invoke(error);
                });
            // Uses SyssetSessionManager, not the main business session used by the other managers
            // here.
            var queue = SessionGroupManager.Instance.SyssetSessionManager.GetRequestQueue(sn);
            if (null != queue)
            {
                queue.Add(tempRequest);
                return tempRequest;
            }
            else
            {
                error = new ResultInfo<object>()
                {
                    t = null,
                    obj = obj,
                    Sn = sn,
                    ErrorCode = SysDefine.ERROR_NO_SESSION,
                    Description = "GetCorrectTimeConfig() no session."
                };
                // Fires synchronously, so callers see ERROR_NO_SESSION before the null return.
                onError?.Invoke(error);
                return null;
            }
        }

        /// <summary>
        /// 配置VPN
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="config"></param>
        /// <param name="onSuccess"></param>
        /// <param name="onError"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        public IRequest SetVPNConfig(string sn,VPNConfigPara config,
            System.Action<ResultInfo<VPNConfigPara>> onSuccess, System.Action<ResultInfo<VPNConfigPara>> onError, string ip,int port,string token,object obj = null)
        {
            // One shared result carries both outcomes; on error t stays null and ErrorCode and
            // Description are filled.
            var result = new ResultInfo<VPNConfigPara>()
            {
                t = null,
                obj = obj,
                Sn = sn
            };
            if (port == 16674)
            {
                // config is posted as the request body; the reply's ToString text is parsed back
                // into a VPNConfigPara.
                GatewayHttpRequest.HttpPostRequestAsync("/terminal/emergency/v1/vpn/info", ip, port, token, config, (o, c) =>
                {
                    var r = JsonConvert.iJsonConvert.DeserializeObject<VPNConfigPara>(o?.ToString());
                    if (null != r)
                    {
                        result.t = r;
                    }
                    // Unlike GetVPNConfig, success is reported even when the reply does not parse,
                    // with t left null.
                    onSuccess?.Invoke(result);
                },
                (description, errorCode) =>
                {
                    result.ErrorCode = errorCode;
                    if (null != description)
                        result.Description = description.ToString();
                    onError?.Invoke(result);
                }, null);
                return null;
            }
            var tempRequest = new ObjectRequest<VPNConfigPara, VPNConfigPara>((short)CommandKind.SetSystemConfig,
                (short)DataAction.Set,
                (short)CommandType.VpnConfig, 0, config,
                (o, c) =>
                {
                    // Session replies of another type still reach onSuccess, with t null.
                    var r = o as VPNConfigPara;
                    if (null != r)
                    {
                        result.t = r;
                    }
                    onSuccess?.Invoke(result);
                },
                (description, errorCode) =>
                {
                    result.ErrorCode = errorCode;
                    if (null != description)
                        result.Description = description.errorDiscription;
                    onError?.Invoke(result);
                });
            var queue = SessionGroupManager.Instance.SyssetSessionManager.GetRequestQueue(sn);
            if (null != queue)
            {
                queue.Add(tempRequest);
                return tempRequest;
            }
            else
            {
                // Example: a device with no system-settings session gets onError with
                // ERROR_NO_SESSION, and the call returns null.
                result.ErrorCode = SysDefine.ERROR_NO_SESSION;
                result.Description = "SetCorrectTimeConfig() no session.";
                onError?.Invoke(result);
                return null;
            }
        }
    }
}
