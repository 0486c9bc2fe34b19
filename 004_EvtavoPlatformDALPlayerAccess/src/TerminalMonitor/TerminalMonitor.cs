using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Platform.DAL.Player.Access.Model;
using Evtavo.Platform.DAL.Player.Access.Session;
using Evtavo.Public.Net.Tcp;
using System;

namespace Evtavo.Platform.DAL.Player.Access.TerminalMonitor
{
  /// <summary>
  /// Each method builds one request, queues it on the LCT session found for the serial number and
  /// returns it; when no session exists the error callback runs at once and null is returned.
  /// </summary>
  public class TerminalMonitor
    {

        /// <summary>
        /// 获取磁盘占用率
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="onSucess"></param>
        /// <param name="onError"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        public Public.Net.Tcp.IRequest GetTerminalDiskSize(string sn, Action<ResultInfo<TerminalDiskInfo>> onSucess, Action<ResultInfo<object>> onError, object obj = null)
        {
            ResultInfo<object> result = null;
            // The success callback fires only when the reply is a TerminalDiskInfo; any other
            // reply type is dropped without calling either callback.
            ObjectRequest<object, TerminalDiskInfo> request = new ObjectRequest<object, TerminalDiskInfo>(33, 5, 4, 0, null,
                (o, p1) =>
                {
                    TerminalDiskInfo item = o as TerminalDiskInfo;
                    if (item != null)
                    {
                        ResultInfo<TerminalDiskInfo> itemResult = new ResultInfo<TerminalDiskInfo>()
                        {
                            t = item,
                            obj = obj,
                            Sn = sn
                        };

                        onSucess?.Invoke(itemResult);
                    }
                },
                (description, errorCode) =>
                {
                    // The captured result is replaced here, so a later no-session path never
                    // shares state with an error raised by the request.
                    result = new ResultInfo<object>()
                    {
                        t = null,
                        obj = obj,
                        Sn = sn,
                        ErrorCode = (int)errorCode
                    };

                    // A missing description still reports the error code, leaving Description
                    // unset.
                    if (description != null)
                    {
                        result.Description = description.errorDiscription;
                    }
                    // Unlike the no-session path, this call is not null-guarded, so passing a null
                    // onError throws when the request fails.
                    onError(result);
                });


            // The queue lookup happens after the request is built, so a request object is always
            // created even when there is no session.
            var requestQueue = CommonUtils.FetchRequestQueueBy(sn, LoginType.Lct);
            if (requestQueue != null)
            {
                requestQueue.Add(request);
                return request;
            }

            // Code 18 marks a missing session; the description text is shared by every method in
            // this class and does not name the calling method.
            result = new ResultInfo<object>()
            {
                t = null,
                obj = obj,
                Sn = sn,
                ErrorCode = 18,
                Description = "GetEnvironmentBrightness() no session."
            };

            // Null tells the caller nothing was queued, so there is no request to track or cancel.
            onError?.Invoke(result);
            return null;

        }

        /// <summary>
        /// 获取系统CPU占用率
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="onSucess"></param>
        /// <param name="onError"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        public Public.Net.Tcp.IRequest GetCPUSize(string sn, Action<ResultInfo<TerminalMonitorParam>> onSucess, Action<ResultInfo<object>> onError, object obj = null)
        {
            ResultInfo<object> result = null;
            // The request has the same shape as the disk query, with only the third constructor
            // argument changed; GetCPUTemp and GetAvailableMemory also take TerminalMonitorParam
            // replies.
            ObjectRequest<object, TerminalMonitorParam> request = new ObjectRequest<object, TerminalMonitorParam>(33, 5, 1, 0, null,
                (o, p1) =>
                {
                    // A reply that is not a TerminalMonitorParam produces no callback at all.
                    TerminalMonitorParam item = o as TerminalMonitorParam;
                    if (item != null)
                    {
                        ResultInfo<TerminalMonitorParam> itemResult = new ResultInfo<TerminalMonitorParam>()
                        {
                            t = item,
                            obj = obj,
                            Sn = sn
                        };

                        onSucess?.Invoke(itemResult);
                    }
                },
                (description, errorCode) =>
                {
                    result = new ResultInfo<object>()
                    {
                        t = null,
                        obj = obj,
                        Sn = sn,
                        ErrorCode = (int)errorCode
                    };

                    if (description != null)
                    {
                        result.Description = description.errorDiscription;
                    }
                    // onError is invoked without a null check, so it must be supplied when the
                    // request can fail.
                    onError(result);
                });


            var requestQueue = CommonUtils.FetchRequestQueueBy(sn, LoginType.Lct);
            if (requestQueue != null)
            {
                requestQueue.Add(request);
                return request;
            }

            // The same no-session code 18 and shared description as the other queries.
            result = new ResultInfo<object>()
            {
                t = null,
                obj = obj,
                Sn = sn,
                ErrorCode = 18,
                Description = "GetEnvironmentBrightness() no session."
            };

            onError?.Invoke(result);
            return null;

        }

        /// <summary>
        /// 获取系统温度
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="onSucess"></param>
        /// <param name="onError"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        public Public.Net.Tcp.IRequest GetCPUTemp(string sn, Action<ResultInfo<TerminalMonitorParam>> onSucess, Action<ResultInfo<object>> onError, object obj = null)
        {
            ResultInfo<object> result = null;
            // The temperature query differs from the CPU query only in its third constructor
            // argument.
            ObjectRequest<object, TerminalMonitorParam> request = new ObjectRequest<object, TerminalMonitorParam>(33, 5, 2, 0, null,
                (o, p1) =>
                {
                    TerminalMonitorParam item = o as TerminalMonitorParam;
                    if (item != null)
                    {
                        ResultInfo<TerminalMonitorParam> itemResult = new ResultInfo<TerminalMonitorParam>()
                        {
                            t = item,
                            obj = obj,
                            Sn = sn
                        };

                        onSucess?.Invoke(itemResult);
                    }
                },
                (description, errorCode) =>
                {
                    result = new ResultInfo<object>()
                    {
                        t = null,
                        obj = obj,
                        Sn = sn,
                        ErrorCode = (int)errorCode
                    };

                    if (description != null)
                    {
                        result.Description = description.errorDiscription;
                    }
                    // onError is required here as well; a null delegate throws on failure.
                    onError(result);
                });


            var requestQueue = CommonUtils.FetchRequestQueueBy(sn, LoginType.Lct);
            if (requestQueue != null)
            {
                requestQueue.Add(request);
                return request;
            }

            result = new ResultInfo<object>()
            {
                t = null,
                obj = obj,
                Sn = sn,
                ErrorCode = 18,
                Description = "GetEnvironmentBrightness() no session."
            };

            onError?.Invoke(result);
            return null;
        }

        /// <summary>
        /// 获取终端可用内存
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="onSucess"></param>
        /// <param name="onError"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        public Public.Net.Tcp.IRequest GetAvailableMemory(string sn, Action<ResultInfo<TerminalMonitorParam>> onSucess, Action<ResultInfo<object>> onError, object obj = null)
        {
            ResultInfo<object> result = null;
            // The memory query differs from the CPU and temperature queries only in its third
            // constructor argument.
            ObjectRequest<object, TerminalMonitorParam> request = new ObjectRequest<object, TerminalMonitorParam>(33, 5, 3, 0, null,
                (o, p1) =>
                {
                    TerminalMonitorParam item = o as TerminalMonitorParam;
                    if (item != null)
                    {
                        ResultInfo<TerminalMonitorParam> itemResult = new ResultInfo<TerminalMonitorParam>()
                        {
                            t = item,
                            obj = obj,
                            Sn = sn
                        };

                        onSucess?.Invoke(itemResult);
                    }
                },
                (description, errorCode) =>
                {
                    result = new ResultInfo<object>()
                    {
                        t = null,
                        obj = obj,
                        Sn = sn,
                        ErrorCode = (int)errorCode
                    };

                    if (description != null)
                    {
                        result.Description = description.errorDiscription;
                    }
                    // onError is required; a null delegate throws on failure.
                    onError(result);
                });


            var requestQueue = CommonUtils.FetchRequestQueueBy(sn, LoginType.Lct);
            if (requestQueue != null)
            {
                requestQueue.Add(request);
                return request;
            }

            result = new ResultInfo<object>()
            {
                t = null,
                obj = obj,
                Sn = sn,
                ErrorCode = 18,
                Description = "GetEnvironmentBrightness() no session."
            };

            onError?.Invoke(result);
            return null;
        }

        /// <summary>
        /// 清空所有媒体
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="onSucess"></param>
        /// <param name="onError"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        public Public.Net.Tcp.IRequest ClearAllMedias(string sn, Action<ResultInfo<object>> onSucess, Action<ResultInfo<object>> onError, object obj = null)
        {
            ResultInfo<object> result = null;
            // This command uses a different first and second argument from the monitor queries and
            // expects no typed reply, so any success reply counts.
            ObjectRequest<object, object> request = new ObjectRequest<object, object>(22, 4, 5, 0, null,
                (o, p1) =>
                {
                    // Success is reported whatever the reply holds, with t left null.
                    ResultInfo<object> successResult = new ResultInfo<object>()
                    {
                        t = null,
                        obj = obj,
                        Sn = sn
                    };

                    onSucess?.Invoke(successResult);
                },
                (description, errorCode) =>
                {
                    result = new ResultInfo<object>()
                    {
                        t = null,
                        obj = obj,
                        Sn = sn,
                        ErrorCode = (int)errorCode
                    };

                    if (description != null)
                    {
                        result.Description = description.errorDiscription;
                    }
                    // onError is required; a null delegate throws on failure.
                    onError(result);
                });


            var requestQueue = CommonUtils.FetchRequestQueueBy(sn, LoginType.Lct);
            if (requestQueue != null)
            {
                requestQueue.Add(request);
                return request;
            }

            // Reported as no session with code 18 and the shared description text.
            result = new ResultInfo<object>()
            {
                t = null,
                obj = obj,
                Sn = sn,
                ErrorCode = 18,
                Description = "GetEnvironmentBrightness() no session."
            };

            onError?.Invoke(result);
            return null;
        }

        #region 网关形式（16674 走网关 POST /terminal/core/v1/media/clear/*，其他端口走 TCP 22/4/5 全部、22/4/13 未用的）
        public Public.Net.Tcp.IRequest ClearAllMedias(string sn, Action<ResultInfo<object>> onSucess, Action<ResultInfo<object>> onError, string ip, int port, string token, object obj = null)
        {
            if (port != Gateway.GatewayHttpRequest.SGPT_PORT_16674)
                return ClearAllMedias(sn, onSucess, onError, obj);
            return TerminalRequest.Send<object, object>(sn, Contract.WHAT_SYS_ADVANCED, Contract.ACTION_SET, Contract.TYPE_CLEAR_ALL_MEDIAS, "POST", Gateway.Url.nvClearAllMedias, null, onSucess, onError, obj, ip, port, token);
        }

        public Public.Net.Tcp.IRequest ClearSomeMedias(string sn, Action<ResultInfo<object>> onSucess, Action<ResultInfo<object>> onError, string ip, int port, string token, object obj = null)
        {
            return TerminalRequest.Send<object, object>(sn, Contract.WHAT_SYS_ADVANCED, Contract.ACTION_SET, 13, "POST", Gateway.Url.nvClearSomeMedias, null, onSucess, onError, obj, ip, port, token);
        }
        #endregion
    }
}
