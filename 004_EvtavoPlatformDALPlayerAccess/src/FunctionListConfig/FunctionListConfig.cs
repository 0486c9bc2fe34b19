/*
 * Fetches a device's supported-function configuration, with the device picked by serial number sn,
 * and reports the outcome only through callbacks. One overload queues an ObjectRequest on the
 * device's main business session. The other issues a gateway HTTP GET and deserializes the
 * response when the port is 16674, and otherwise falls back to the first overload. Both paths wrap
 * results and errors in ResultInfo, which carries sn and the caller's obj.
 */
using Evtavo.Platform.Configs;
using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Platform.DAL.Player.Access.Session;
using Evtavo.Public.Net.Tcp;
using System;

namespace Evtavo.Platform.DAL.Player.Access.FunctionListConfig
{
    public class FunctionListConfig
    {
        /// <summary>
        /// Builds the request with a null payload and two callbacks, then hands it to the session
        /// queue. It returns that request, or null when sn has no queue; in that case onError has
        /// already run with code 18.
        /// </summary>
        public IRequest GetFunctionListConfig(string sn
, Action<ResultInfo<SupportedFunctionConfig>> onSuccess
, Action<ResultInfo<object>> onError, object obj = null)
        {
            // Declared outside the lambdas so the error callback and the no-session block share
            // one variable. Each of them assigns a fresh ResultInfo before using it.
            ResultInfo<object> errorResultInfo = null;
            ObjectRequest<object,
                          SupportedFunctionConfig> request =
                          new ObjectRequest<object,
                          SupportedFunctionConfig>(
                          56,
                          5,
                          1,
                          0,
                          null,
            (o, c)=>
            {
                // The request already yields a typed SupportedFunctionConfig, so it is passed on
                // unchanged, null included.
                var result = o;

                ResultInfo<SupportedFunctionConfig> resultInfo = new
                    ResultInfo<SupportedFunctionConfig>()
                {
                    t = result,
                    obj = obj,
                    Sn = sn
                };
                onSuccess?.Invoke(resultInfo);
            },
            (description, errorCode)=>
            {
                errorResultInfo = new ResultInfo<object>()
                {
                    t = null,
                    obj = obj,
                    Sn = sn
                };

                errorResultInfo.ErrorCode = errorCode;
                // When no ErrorResult is supplied, Description stays unset and only ErrorCode is
                // filled.
                if (description != null)
                {
                    errorResultInfo.Description = description.errorDiscription;
                }
                onError?.Invoke(errorResultInfo);
            });

            // A null queue means sn has no main business session, and nothing is sent.
            RequestQueue requestQueue = SessionGroupManager.Instance.MainBusinessSessionManager.GetRequestQueue(sn);
            if (requestQueue != null)
            {
                requestQueue.Add(request);
                return request;
            }

            errorResultInfo = new ResultInfo<object>()
            {
                t = null,
                obj = obj,
                Sn = sn,
                ErrorCode = 18,
                Description = "GetHardwareExisted() no session.",
            };
            onError?.Invoke(errorResultInfo);

            return null;
        }

        /// <summary>
        /// Chooses the transport by port. This overload returns null on both paths, so callers get
        /// no request handle.
        /// </summary>
        public IRequest GetFunctionListConfig(string sn
, Action<ResultInfo<SupportedFunctionConfig>> onSuccess
, Action<ResultInfo<object>> onError, string ip, int port, string token, object obj = null)
        {
            // For example, port 16674 sends the GET below, while any other port, such as 0,
            // ignores ip and token.
            if (port == 16674)
            {
                ResultInfo<object> errorResultInfo = null;
                Gateway.GatewayHttpRequest.HttpGetRequestAsync("/terminal/core/v1/support/function/config", ip, port, token,
                (string o, int c) =>
                {
                    // No null check follows, so whatever the deserializer yields is passed to
                    // onSuccess as t.
                    SupportedFunctionConfig nmixerConfig = JsonConvert.iJsonConvert.DeserializeObject<SupportedFunctionConfig>(o);
                    ResultInfo<SupportedFunctionConfig> result = new ResultInfo<SupportedFunctionConfig>()
                    {
                        t = nmixerConfig,
                        obj = obj,
                        Sn = sn
                    };
                    onSuccess?.Invoke(result);
                }, (object description, int errorCode) =>
                {
                    errorResultInfo = new ResultInfo<object>()
                    {
                        t = null,
                        obj = obj,
                        Sn = sn
                    };
                    errorResultInfo.ErrorCode = errorCode;
                    if (description != null)
                    {
                        // HTTP errors arrive as plain objects, so ToString() supplies the text.
                        errorResultInfo.Description = description.ToString();
                    }
                    onError?.Invoke(errorResultInfo);
                });
            }
            else
            {
                // obj is forwarded to the fallback call, so results from this path carry the
                // caller's obj.
                GetFunctionListConfig(sn, onSuccess, onError, obj);
            }
            return null;
        }
    }
}
