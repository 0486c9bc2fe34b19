using System;
using Evtavo.Platform.DAL.Player.Access.Model;
using Evtavo.Platform.DAL.Player.Access.Session;
using Evtavo.Platform.Gateway;
using Evtavo.Public.Net.Tcp;

namespace Evtavo.Platform.DAL.Player.Access.Common
{
    /// <summary>
    /// One command to a terminal the way every manager here sends it: port 16674 goes to the HTTPS
    /// gateway (method + path, data as the JSON body), any other port to the terminal's TCP session
    /// (what/action/type, data as the JSON payload). The reply (gateway data or TCP payload) is read
    /// into TOut; a string or object TOut gets the text as it is. No session: ERROR_NO_SESSION.
    /// </summary>
    public static class TerminalRequest
    {
        public static IRequest Send<TIn, TOut>(string sn, short what, byte action, byte type, string method, string path, TIn data,
            Action<ResultInfo<TOut>> onSuccess, Action<ResultInfo<object>> onError, object obj, string ip, int port, string token,
            LoginType session = LoginType.BizLogic) where TOut : class
        {
            Action<object, int> fail = (description, code) => onError?.Invoke(new ResultInfo<object>()
            {
                t = null, obj = obj, Sn = sn, ErrorCode = code, Description = description?.ToString()
            });
            if (port == GatewayHttpRequest.SGPT_PORT_16674)
            {
                Action<string, int> ok = (response, code) =>
                {
                    TOut t;
                    try
                    {
                        t = typeof(TOut) == typeof(string) || typeof(TOut) == typeof(object) ? (TOut)(object)response
                            : Newtonsoft.Json.JsonConvert.DeserializeObject<TOut>(string.IsNullOrEmpty(response) ? "null" : response);
                    }
                    catch (Newtonsoft.Json.JsonException ex)
                    {
                        fail(ex.Message, -1);
                        return;
                    }
                    onSuccess?.Invoke(new ResultInfo<TOut>() { t = t, obj = obj, Sn = sn });
                };
                switch (method)
                {
                    case "GET":
                        GatewayHttpRequest.HttpGetRequestAsync(path, ip, port, token, ok, fail);
                        break;
                    case "POST":
                        GatewayHttpRequest.HttpPostRequestAsync(path, ip, port, token, data, ok, fail);
                        break;
                    default:
                        GatewayHttpRequest.HttpPutRequestAsync(path, ip, port, token, data, ok, fail);
                        break;
                }
                return null;
            }
            var request = new ObjectRequest<TIn, TOut>(what, action, type, 0, data,
                (o, c) => onSuccess?.Invoke(new ResultInfo<TOut>() { t = o, obj = obj, Sn = sn }),
                (description, c) => fail(description?.errorDiscription, c));
            RequestQueue queue = CommonUtils.FetchRequestQueueBy(sn, session);
            if (queue == null)
            {
                fail(path + " no session.", SysDefine.ERROR_NO_SESSION);
                return null;
            }
            queue.Add(request);
            return request;
        }
    }
}
