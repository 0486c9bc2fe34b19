/*
 * Clears, reads and writes a device's system log settings, choosing per call between the HTTP
 * gateway and the session request queue. Each method first tests the port: 16674 starts an HTTP
 * request on a /terminal/core path and returns null at once. Any other port builds an
 * ObjectRequest whose first argument is 89 and adds it to the queue for sn. Outcomes reach the
 * caller only through onSuccess and onError, wrapped in ResultInfo objects that carry sn and obj
 * back. When sn has no session, onError gets code 18 and the method returns null.
 */
using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Platform.DAL.Player.Access.Session;
using Evtavo.Platform.Gateway;
using Evtavo.Platform.Global;
using Evtavo.Platform.JsonConvert;
using Evtavo.Public.Net.Tcp;
using System;

namespace Evtavo.Platform.DAL.Player.Access.SysLog
{
    /// <summary>
    /// Keeps no fields; all shared state lives behind SessionGroupManager.Instance.
    /// </summary>
    public class SysLogManager
    {
        /// <summary>
        /// 清理日志
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="onSuccess"></param>
        /// <param name="onError"></param>
        /// <param name="ip"></param>
        /// <param name="port"></param>
        /// <param name="token"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        public IRequest CleanSysLog(string sn, Action<ResultInfo<object>> onSuccess, Action<ResultInfo<object>> onError, string ip, int port, string token, object obj = null)
        {
            // Shared by both transports' error callbacks and the no-session branch; each
            // assignment replaces it with a fresh ResultInfo.
            ResultInfo<object> error = null;
            if (port == 16674)
            {
                // A PUT with a null body: the clear sends no payload, and the response body o is
                // not read.
                GatewayHttpRequest.HttpPutRequestAsync($"/terminal/core//v1/sys/log/clear", ip, port, token, null, (o, c) =>
                {
                    // The caller's obj is echoed in both t and obj; nothing from the reply is
                    // used.
                    ResultInfo<object> result = new ResultInfo<object>() { t = obj, obj = obj, Sn = sn };
                    onSuccess?.Invoke(result);
                }, (description, code) =>
                {
                    error = new ResultInfo<object>() { t = null, obj = obj, Sn = sn, ErrorCode = code };
                    if (description != null)
                    {
                        error.Description = description.ToString();
                        // The exact text "unsupported command" is replaced with the localized
                        // NotSurportedTip resource, so the user sees a translated notice instead
                        // of the raw reply; any other text passes through unchanged.
                        if (error.Description == "unsupported command")
                        {
                            error.Description = ResourceDictionaryManager.GetResource("NotSurportedTip");
                        }
                    }
                    else
                    {
                        // A failure without a description gets the localized ErrorCodeInfo1 text.
                        error.Description = ResourceDictionaryManager.GetResource("ErrorCodeInfo1");
                    }
                    onError?.Invoke(error);
                }, null);
                // Returning here means the queue code below runs only for ports other than 16674.
                return null;
            }
            // The second argument 3 separates the clear from the read (5) and the write (4); the
            // reply type is SysLogConfigPara, but the success callback ignores o.
            ObjectRequest<object, SysLogConfigPara> request = new ObjectRequest<object, SysLogConfigPara>(89, 3, 5, 0, null, (o, c) =>
            {
                ResultInfo<object> result = new ResultInfo<object>() { t = obj, obj = obj, Sn = sn };
                onSuccess?.Invoke(result);
            }, (description, errorCode) =>
            {
                error = new ResultInfo<object>() { t = null, obj = obj, Sn = sn, ErrorCode = errorCode };
                if (description != null)
                {
                    error.Description = description.errorDiscription;
                    // Same "unsupported command" mapping as the HTTP path, applied here to
                    // errorDiscription from the session layer.
                    if (error.Description == "unsupported command")
                    {
                        error.Description = ResourceDictionaryManager.GetResource("NotSurportedTip");
                    }
                }
                else
                {
                    error.Description = ResourceDictionaryManager.GetResource("ErrorCodeInfo1");
                }
                onError?.Invoke(error);
            });
            var queue = SessionGroupManager.Instance.MainBusinessSessionManager.GetRequestQueue(sn);
            if (queue != null)
            {
                queue.Add(request);
            }
            else
            {
                // Code 18 and a fixed message report that sn has no session; onError runs before
                // null is returned.
                error = new ResultInfo<object>() { t = null, obj = obj, Sn = sn, ErrorCode = 18, Description = "CleanSysLog() no session." };
                if (onError != null)
                {
                    onError(error);
                }
                return null;
            }
            return request;
        }
        /// <summary>
        /// 读取日志配置
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="onSuccess"></param>
        /// <param name="onError"></param>
        /// <param name="ip"></param>
        /// <param name="port"></param>
        /// <param name="token"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        public IRequest GetSysLogConfig(string sn, Action<ResultInfo<SysLogConfigPara>> onSuccess, Action<ResultInfo<object>> onError, string ip, int port, string token, object obj = null)
        {
            ResultInfo<object> error = null;
            if (port == 16674)
            {
                // A GET on the properties path; SetSysLogConfig POSTs to the same path.
                GatewayHttpRequest.HttpGetRequestAsync($"/terminal/core/v1/sys/log/properties", ip, port, token, (o, c) =>
                {
                    // o is turned into a string before parsing, and a null body is passed on as
                    // null; when parsing yields null, neither callback runs.
                    SysLogConfigPara infoObj = iJsonConvert.DeserializeObject<SysLogConfigPara>(o == null ? null : o.ToString());
                    if (infoObj != null)
                    {
                        ResultInfo<SysLogConfigPara> result = new ResultInfo<SysLogConfigPara>() { t = infoObj, obj = obj, Sn = sn };
                        onSuccess?.Invoke(result);
                    }
                }, (description, errorCode) =>
                {
                    error = new ResultInfo<object>() { t = null, obj = obj, Sn = sn, ErrorCode = errorCode };
                    if (description != null)
                    {
                        error.Description = description.ToString();
                    }
                    else
                    {
                        // Unlike the HTTP path of SetSysLogConfig, a missing description here
                        // still gets the ErrorCodeInfo1 fallback.
                        error.Description = ResourceDictionaryManager.GetResource("ErrorCodeInfo1");
                    }
                    onError?.Invoke(error);
                });
                return null;
            }
            // The second argument 5 selects the read; the reply must already be a
            // SysLogConfigPara, because as returns null for any other type and the result is then
            // dropped without a callback.
            ObjectRequest<object, SysLogConfigPara> request = new ObjectRequest<object, SysLogConfigPara>(89, 5, 5, 0, null, (o, c) =>
            {
                SysLogConfigPara infoObj = o as SysLogConfigPara;
                if (infoObj != null)
                {
                    ResultInfo<SysLogConfigPara> result = new ResultInfo<SysLogConfigPara>() { t = (SysLogConfigPara)infoObj, obj = obj, Sn = sn };
                    onSuccess?.Invoke(result);
                }
            }, (description, errorCode) =>
            {
                error = new ResultInfo<object>() { t = null, obj = obj, Sn = sn, ErrorCode = errorCode };
                if (description != null)
                {
                    error.Description = description.errorDiscription;
                }
                else
                {
                    error.Description = ResourceDictionaryManager.GetResource("ErrorCodeInfo1");
                }
                onError?.Invoke(error);
            });
            var queue = SessionGroupManager.Instance.MainBusinessSessionManager.GetRequestQueue(sn);
            if (queue != null)
            {
                queue.Add(request);
            }
            else
            {
                error = new ResultInfo<object>() { t = null, obj = obj, Sn = sn, ErrorCode = 18, Description = "GetCorrectTimeConfig() no session." };
                if (onError != null)
                {
                    onError(error);
                }
                return null;
            }
            return request;
        }
        /// <summary>
        /// 设置日志配置
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="config"></param>
        /// <param name="onSuccess"></param>
        /// <param name="onError"></param>
        /// <param name="ip"></param>
        /// <param name="port"></param>
        /// <param name="token"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        public IRequest SetSysLogConfig(string sn, SetSysLogConfigPara config, Action<ResultInfo<SetSysLogConfigPara>> onSuccess, Action<ResultInfo<SetSysLogConfigPara>> onError, string ip, int port, string token, object obj = null)
        {
            // Created once and shared by every outcome, so t set on success and ErrorCode set on
            // failure land on the same object the caller receives.
            ResultInfo<SetSysLogConfigPara> result = new ResultInfo<SetSysLogConfigPara>() { t = null, obj = obj, Sn = sn };
            if (port == 16674)
            {
                // config is the POST body, and the reply is parsed back into SetSysLogConfigPara.
                GatewayHttpRequest.HttpPostRequestAsync($"/terminal/core/v1/sys/log/properties", ip, port, token, config, (o, c) =>
                {
                    // If the reply parses, t holds it; if not, onSuccess still runs with t null,
                    // whereas GetSysLogConfig calls nothing in that case.
                    SetSysLogConfigPara infoObj = iJsonConvert.DeserializeObject<SetSysLogConfigPara>(o == null ? null : o.ToString());
                    if (infoObj != null)
                    {
                        result.t = infoObj;
                    }
                    onSuccess?.Invoke(result);
                }, (description, errorCode) =>
                {
                    result.ErrorCode = errorCode;
                    if (description != null)
                    {
                        result.Description = description.ToString();
                    }
                    onError?.Invoke(result);
                }, null);
                return null;
            }
            // Request and reply types are both SetSysLogConfigPara, config is the payload, and the
            // second argument 4 selects the write.
            ObjectRequest<SetSysLogConfigPara, SetSysLogConfigPara> request = new ObjectRequest<SetSysLogConfigPara, SetSysLogConfigPara>(89, 4, 5, 0, config, (o, c) =>
            {
                SetSysLogConfigPara infoObj = o as SetSysLogConfigPara;
                if (infoObj != null)
                {
                    result.t = infoObj;
                }
                // Success is reported whether or not the reply was a SetSysLogConfigPara; t is
                // filled only when it was.
                onSuccess?.Invoke(result);
            }, (description, errorCode) =>
            {
                result.ErrorCode = errorCode;
                if (description != null)
                {
                    result.Description = description.errorDiscription;
                }
                onError?.Invoke(result);
            });
            var queue = SessionGroupManager.Instance.MainBusinessSessionManager.GetRequestQueue(sn);
            if (queue != null)
            {
                queue.Add(request);
            }
            else
            {
                // No session: code 18 and a fixed message go on the shared result, then onError
                // runs and null is returned.
                result.ErrorCode = 18;
                result.Description = "SetCorrectTimeConfig() no session.";
                if (onError != null)
                {
                    onError(result);
                }
                return null;
            }
            return request;
        }

    }
}
