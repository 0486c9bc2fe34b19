/*
 * Fetches receive-card region, monitor and play-configuration data for the device named by sn, and
 * hands each answer back wrapped in ResultInfo through onSuccess or onError callbacks. Three
 * methods each build an ObjectRequest with fixed numeric command arguments and add it to the
 * request queue that the main business session manager keeps for that sn. The overload taking ip,
 * port and token goes over HTTP when the port matches the gateway constant, and otherwise falls
 * back to the queue path. Every result carries the caller's obj and sn back unchanged, so a caller
 * can match replies to requests.
 */
using Evtavo.Platform.Gateway;
using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Platform.DAL.Player.Access.Session;
using Evtavo.Public.Net.Tcp;
using Evtavo.Platform.JsonConvert;
using System;

namespace Evtavo.Platform.DAL.Player.Access.ReceiveCard
{
    /// <summary>
    /// 显控信息数据库访问
    /// </summary>
    public class MonitorInfoDAL
    {
        /// <summary>
        /// 获取接收卡区域信息
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="onSuccess"></param>
        /// <param name="onError"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        public IRequest GetReceiveCardRegionInfo(string sn, Action<ResultInfo<ReceiveCardRegionInfo>> onSuccess, Action<ResultInfo<Object>> onError, Object obj = null)
        {
            // Both error callbacks assign this shared local, but each assigns a new ResultInfo
            // before passing it on.
            ResultInfo<Object> rInfo = null;
            // The numeric arguments here (0x21, 5, 7) select the command and differ from GetInfo's
            // only in the third value. No payload is sent, so the fifth argument is null.
            ObjectRequest<Object, ReceiveCardRegionInfo> objectRequest = new ObjectRequest<Object, ReceiveCardRegionInfo>(0x21, 5, 7, 0x0000, null, (rcinfo, ciErrorCode) =>
            {
                // The as-cast yields null if the reply is of another type, and onSuccess is still
                // invoked in that case with t set to null.
                ReceiveCardRegionInfo rc_info = rcinfo as ReceiveCardRegionInfo;
                ResultInfo<ReceiveCardRegionInfo> info = new ResultInfo<ReceiveCardRegionInfo>
                {
                    t = rc_info,
                    obj = obj,
                    Sn = sn,
                };
                // Callbacks are optional, and the null-conditional call makes a null handler a
                // no-op.
                onSuccess?.Invoke(info);
            }, (description, errorCode) =>
            {
                rInfo = new ResultInfo<object>
                {
                    t = null,
                    obj = obj,
                    Sn = sn,
                    ErrorCode = errorCode,
                };
                // Without a description the result keeps only ErrorCode, and Description stays
                // unset.
                if (description != null)
                {
                    rInfo.Description = description.errorDiscription;
                }
                onError?.Invoke(rInfo);
            });
            // The queue is looked up per serial number on the main business session, so a device
            // without an open session has no queue.
            RequestQueue rq = SessionGroupManager.Instance.MainBusinessSessionManager.GetRequestQueue(sn);
            if (rq != null)
            {
                // The reply arrives later through the callbacks above, so the returned IRequest is
                // the only handle the caller holds before that.
                rq.Add(objectRequest);
                return objectRequest;
            }
            else
            {
                // With no session, onError runs synchronously before the method returns null, and
                // ErrorCode is set to ERROR_NO.NO_SESSION.
                rInfo = new ResultInfo<object>
                {
                    t = null,
                    obj = obj,
                    Sn = sn,
                    ErrorCode = (int)ERROR_NO.NO_SESSION,
                    Description = "GetLoraExisted() no session."
                };
                onError?.Invoke(rInfo);
            }
            return null;
        }

        /// <summary>
        /// 获取接收卡区域信息
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="onSuccess"></param>
        /// <param name="onError"></param>
        /// <param name="ip"></param>
        /// <param name="port"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        public IRequest GetReceiveCardRegionInfo(string sn, Action<ResultInfo<ReceiveCardRegionInfo>> onSuccess, Action<ResultInfo<Object>> onError, string ip, int port, string token, Object obj = null)
        {
            // Only the gateway port takes the HTTP route. For example, port 16674 matching the
            // constant goes to the HTTP branch, and any other port ignores ip and token and uses
            // the session queue instead.
            if (port == GatewayHttpRequest.SGPT_PORT_16674)
            {
                ResultInfo<Object> rInfo = null;
                // The GET on this relative path is asynchronous; the first lambda receives the
                // response body as t.
                GatewayHttpRequest.HttpGetRequestAsync("/terminal/core/v1/monitor/receivercard/info", ip, port, token, (t, c) =>
                {
                    // If the body deserializes to null, the response is reported through onError.
                    ReceiveCardRegionInfo info = JsonConvert.iJsonConvert.DeserializeObject<ReceiveCardRegionInfo>(t);
                    if (info != null)
                    {
                        // A non-null deserialized body is treated as success without any further
                        // field checks.
                        ResultInfo<ReceiveCardRegionInfo> info1 = new ResultInfo<ReceiveCardRegionInfo>
                        {
                            t = info,
                            obj = obj,
                            Sn = sn,
                        };
                        onSuccess?.Invoke(info1);
                    }
                    else
                    {
                        // This result sets no ErrorCode, so only Description tells it apart from a
                        // transport error.
                        rInfo = new ResultInfo<object>
                        {
                            t = null,
                            obj = obj,
                            Sn = sn,
                            Description = "GetReceiveCardRegionInfo() empty response."
                        };
                        onError?.Invoke(rInfo);
                    }
                }, (description, errorCode) =>
                {
                    rInfo = new ResultInfo<object>
                    {
                        t = null,
                        obj = obj,
                        Sn = sn,
                        ErrorCode = errorCode,
                    };
                    if (description != null)
                    {
                        // Here the description is rendered with ToString(), while the
                        // session-based paths read errorDiscription instead.
                        rInfo.Description = description.ToString();
                    }
                    onError?.Invoke(rInfo);
                }, "");
            }
            else
            {
                // The IRequest from the session path is discarded, so this overload returns null
                // on both branches.
                GetReceiveCardRegionInfo(sn, onSuccess, onError, obj);
            }
            return null;
        }

        /// <summary>
        /// 获取显卡信息
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="obj"></param>
        /// <param name="onSuccess"></param>
        /// <param name="onError"></param>
        /// <returns></returns>
        public IRequest GetInfo(string sn, object obj1, Action<ResultInfo<MonitorInfo>> onSuccess, Action<ResultInfo<Object>> onError, Object obj = null)
        {
            ResultInfo<Object> rInfo = null;
            // Unlike the other two requests, this one sends obj1 as its payload. The command
            // arguments are 0x21, 5, 8.
            ObjectRequest<Object, MonitorInfo> objectRequest = new ObjectRequest<Object, MonitorInfo>(0x21, 5, 8, 0x0000, obj1, (otherThingInfo, ciErrorCode) =>
            {
                // A mismatched reply type becomes a null t through the as-cast, as in the region
                // request.
                MonitorInfo mInfo = otherThingInfo as MonitorInfo;
                ResultInfo<MonitorInfo> info = new ResultInfo<MonitorInfo>
                {
                    t = mInfo,
                    obj = obj,
                    Sn = sn,
                };
                onSuccess?.Invoke(info);
            }, (description, errorCode) =>
            {
                rInfo = new ResultInfo<object>
                {
                    t = null,
                    obj = obj,
                    Sn = sn,
                    ErrorCode = errorCode,
                };
                if (description != null)
                {
                    rInfo.Description = description.errorDiscription;
                }
                onError?.Invoke(rInfo);
            });
            // This follows the same session lookup as above: the request is queued only when the
            // sn has a queue.
            RequestQueue rq = SessionGroupManager.Instance.MainBusinessSessionManager.GetRequestQueue(sn);
            if (rq != null)
            {
                rq.Add(objectRequest);
                return objectRequest;
            }
            else
            {
                // The no-session result has the same shape and description text as the other
                // session-based methods.
                rInfo = new ResultInfo<object>
                {
                    t = null,
                    obj = obj,
                    Sn = sn,
                    ErrorCode = (int)ERROR_NO.NO_SESSION,
                    Description = "GetLoraExisted() no session."
                };
                onError?.Invoke(rInfo);
            }
            return null;
        }

        /// <summary>
        /// 获取显控播放配置信息
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="onSuccess"></param>
        /// <param name="onError"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        public IRequest GetPlayconfigInfo(string sn, Action<ResultInfo<PlayconfigInfo>> onSuccess, Action<ResultInfo<Object>> onError, Object obj = null)
        {
            ResultInfo<Object> rInfo = null;
            // The first command argument here is 0x40 rather than 0x21, and no payload is sent.
            ObjectRequest<Object, PlayconfigInfo> objectRequest = new ObjectRequest<Object, PlayconfigInfo>(0x40, 5, 6, 0x0000, null, (otherThingInfo, ciErrorCode) =>
            {
                // A reply that is not a PlayconfigInfo is passed to onSuccess with t set to null.
                PlayconfigInfo info = otherThingInfo as PlayconfigInfo;
                ResultInfo<PlayconfigInfo> rfInfo = new ResultInfo<PlayconfigInfo>
                {
                    t = info,
                    obj = obj,
                    Sn = sn,
                };
                onSuccess?.Invoke(rfInfo);
            }, (description, errorCode) =>
            {
                rInfo = new ResultInfo<object>
                {
                    t = null,
                    obj = obj,
                    Sn = sn,
                    ErrorCode = errorCode,
                };
                // As in the other handlers, the description text is copied from errorDiscription
                // only when a description object was supplied.
                if (description != null)
                {
                    rInfo.Description = description.errorDiscription;
                }
                onError?.Invoke(rInfo);
            });
            RequestQueue rq = SessionGroupManager.Instance.MainBusinessSessionManager.GetRequestQueue(sn);
            if (rq != null)
            {
                // The request is added before it is returned, so the callbacks may fire at any
                // time after this point.
                rq.Add(objectRequest);
                return objectRequest;
            }
            else
            {
                rInfo = new ResultInfo<object>
                {
                    t = null,
                    obj = obj,
                    Sn = sn,
                    ErrorCode = (int)ERROR_NO.NO_SESSION,
                    Description = "GetLoraExisted() no session."
                };
                onError?.Invoke(rInfo);
            }
            // Reaching this line means there was no session and onError has already run.
            return null;
        }


    }
}
