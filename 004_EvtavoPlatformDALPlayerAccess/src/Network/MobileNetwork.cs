/*
 * Sends mobile-network queries and commands for a device identified by sn and reports results
 * through callbacks. The first three methods wrap each call in an ObjectRequest and add it to that
 * sn's request queue from the main business session manager; with no queue they report error code
 * 18 at once and return null. The second set routes calls either back to those queue methods or,
 * on the gateway port, to TerminalRequest.Send with an HTTP verb and URL, while the APN,
 * flight-mode, module-state, restart and status calls always use TerminalRequest.Send.
 */
using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Platform.DAL.Player.Access.Session;
using Evtavo.Public.Net.Tcp;
using System;

namespace Evtavo.Platform.DAL.Player.Access.Network
{
    /// <summary>
    /// 移动网络
    /// </summary>
    public class MobileNetwork : IMobileNetwork
    {
        /// <summary>
        /// 获取硬件存在
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="onSuccess"></param>
        /// <param name="onError"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        public IRequest GetHardwareExisted(string sn, Action<ResultInfo<HardwareExisted>> onSuccess, Action<ResultInfo<Object>> onError, object obj = null)
        {
            // One error object is built up front and captured by the error lambda, so the async
            // error path and the no-session path fill in the same instance, each keeping the
            // caller's obj and sn.
            ResultInfo<object> error = new ResultInfo<object>()
            {
                t = null,
                obj = obj,
                Sn = sn
            };

            // A Get on the hardware-existed action with no payload, typed to decode the reply as
            // HardwareExisted; the first lambda handles a reply, the second an error code with
            // optional details.
            ObjectRequest<object, HardwareExisted> newTodoRequest = new ObjectRequest<object, HardwareExisted>
            (
                RequestObject.Network, RequestCommand.Get, MobileNetworkAction.HardwareExisted, 0, null,
                (HardwareExisted o, int c) =>
                {
                    // There is no null check here: a null reply still reaches onSuccess, with t
                    // set to null.
                    HardwareExisted rules = o;

                    ResultInfo<HardwareExisted> result = new ResultInfo<HardwareExisted>()
                    {
                        t = rules,
                        obj = obj,
                        Sn = sn
                    };
                    if (onSuccess != null)
                    {
                        onSuccess(result);
                    }
                },
                (Session.ErrorResult description, int errorCode) =>
                {
                    // The error code is always copied, but Description is set only when an
                    // ErrorResult came with it, so it can stay null.
                    error.ErrorCode = errorCode;
                    if (description != null)
                    {
                        error.Description = description.errorDiscription;//异常信息

                    }
                    if (onError != null)
                    {
                        onError(error);
                    }
                }
            );
            // The queue is looked up by sn after the request is built; on success the request
            // itself is returned so the caller holds a handle to it.
            RequestQueue operateQueue = SessionGroupManager.Instance.MainBusinessSessionManager.GetRequestQueue(sn);
            if (operateQueue != null)
            {
                operateQueue.Add(newTodoRequest);
                return newTodoRequest;
            }
            else
            {
                // Without a queue the same error object gets code 18 and a description naming the
                // method, onError runs synchronously, and the caller gets null instead of a
                // request.
                error.ErrorCode = 18;
                error.Description = "GetHardwareExisted() no session.";
                if (onError != null)
                {
                    onError(error);
                }
                return null;
            }
        }
        /// <summary>
        /// 获取配置
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="onSuccess"></param>
        /// <param name="onError"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        public IRequest GetConfiguration(string sn, Action<ResultInfo<MobileNetworkConfiguration>> onSuccess, Action<ResultInfo<Object>> onError, object obj = null)
        {
            // Same pattern as GetHardwareExisted, reading the client mobile-network configuration
            // action instead.
            ResultInfo<object> error = new ResultInfo<object>()
            {
                t = null,
                obj = obj,
                Sn = sn
            };

            ObjectRequest<object, MobileNetworkConfiguration> newTodoRequest = new ObjectRequest<object, MobileNetworkConfiguration>
            (
                RequestObject.Network, RequestCommand.Get, MobileNetworkAction.ClientMobileNetworkCfg, 0, null,
                (MobileNetworkConfiguration o, int c) =>
                {
                    MobileNetworkConfiguration rules = o;
                    // Unlike GetHardwareExisted, a null configuration reply returns early, so
                    // neither onSuccess nor onError is called for it.
                    if (rules == null)
                    {
                        return;
                    }

                    ResultInfo<MobileNetworkConfiguration> result = new ResultInfo<MobileNetworkConfiguration>()
                    {
                        t = rules,
                        obj = obj,
                        Sn = sn
                    };
                    if (onSuccess != null)
                    {
                        onSuccess(result);
                    }
                },
                (Session.ErrorResult description, int errorCode) =>
                {
                    error.ErrorCode = errorCode;
                    if (description != null)
                    {
                        error.Description = description.errorDiscription;//异常信息

                    }
                    if (onError != null)
                    {
                        onError(error);
                    }
                }
            );
            RequestQueue operateQueue = SessionGroupManager.Instance.MainBusinessSessionManager.GetRequestQueue(sn);
            if (operateQueue != null)
            {
                operateQueue.Add(newTodoRequest);
                return newTodoRequest;
            }
            else
            {
                error.ErrorCode = 18;
                error.Description = "GetConfiguration() no session.";
                if (onError != null)
                {
                    onError(error);
                }
                return null;
            }
        }
        /// <summary>
        /// 设置配置
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="configuration"></param>
        /// <param name="onSuccess"></param>
        /// <param name="onError"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        public IRequest SetConfiguration(string sn, MobileNetworkConfiguration configuration, Action<ResultInfo<Object>> onSuccess, Action<ResultInfo<Object>> onError, object obj = null)
        {
            // A single result object serves both outcomes: on success it goes to onSuccess with t
            // null, and on error the same instance receives the code and description.
            ResultInfo<object> resultInfo = new ResultInfo<object>()
            {
                t = null,
                obj = obj,
                Sn = sn
            };

            // Set carries the caller's configuration as the payload on the same action
            // GetConfiguration reads; the reply body is typed object and is not used.
            ObjectRequest<MobileNetworkConfiguration, object> newTodoRequest = new ObjectRequest<MobileNetworkConfiguration, object>
            (
                RequestObject.Network, RequestCommand.Set, MobileNetworkAction.ClientMobileNetworkCfg, 0, configuration,
                (object o, int c) =>
                {
                    if (onSuccess != null)
                    {
                        onSuccess(resultInfo);
                    }
                },
                (Session.ErrorResult description, int errorCode) =>
                {
                    resultInfo.ErrorCode = errorCode;
                    if (description != null)
                    {
                        resultInfo.Description = description.errorDiscription;//异常信息

                    }
                    if (onError != null)
                    {
                        onError(resultInfo);
                    }
                }
            );
            RequestQueue operateQueue = SessionGroupManager.Instance.MainBusinessSessionManager.GetRequestQueue(sn);
            if (operateQueue != null)
            {
                operateQueue.Add(newTodoRequest);
                return newTodoRequest;
            }
            else
            {
                // The no-session path fills the same result instance that the async error lambda
                // would fill.
                resultInfo.ErrorCode = 18;
                resultInfo.Description = "SetConfiguration() no session.";
                if (onError != null)
                {
                    onError(resultInfo);
                }
                return null;
            }
        }

        #region 网关形式（16674 走网关，其他端口走 TCP 35：type 1 配置、2 模块存在、3 APN、4 飞行模式、5 模块状态、6 重启模块、7 网络状态）
        public IRequest GetHardwareExisted(string sn, Action<ResultInfo<HardwareExisted>> onSuccess, Action<ResultInfo<Object>> onError, string ip, int port, string token, object obj = null)
        {
            // Any port other than the gateway port constant falls back to the queue-based
            // overload, and ip and token are then not used.
            if (port != Gateway.GatewayHttpRequest.SGPT_PORT_16674)
                return GetHardwareExisted(sn, onSuccess, onError, obj);
            // On the gateway port the call passes both the request object, command and action and
            // the HTTP method and URL to TerminalRequest.Send, with null as the body.
            return TerminalRequest.Send<object, HardwareExisted>(sn, RequestObject.Network, RequestCommand.Get, MobileNetworkAction.HardwareExisted, "GET", Gateway.Url.nvIsMobileModuleExisted, null, onSuccess, onError, obj, ip, port, token);
        }

        public IRequest GetConfiguration(string sn, Action<ResultInfo<MobileNetworkConfiguration>> onSuccess, Action<ResultInfo<Object>> onError, string ip, int port, string token, object obj = null)
        {
            if (port != Gateway.GatewayHttpRequest.SGPT_PORT_16674)
                return GetConfiguration(sn, onSuccess, onError, obj);
            return TerminalRequest.Send<object, MobileNetworkConfiguration>(sn, RequestObject.Network, RequestCommand.Get, MobileNetworkAction.ClientMobileNetworkCfg, "GET", Gateway.Url.nvGetMobileNetwork, null, onSuccess, onError, obj, ip, port, token);
        }

        public IRequest SetConfiguration(string sn, MobileNetworkConfiguration configuration, Action<ResultInfo<Object>> onSuccess, Action<ResultInfo<Object>> onError, string ip, int port, string token, object obj = null)
        {
            if (port != Gateway.GatewayHttpRequest.SGPT_PORT_16674)
                return SetConfiguration(sn, configuration, onSuccess, onError, obj);
            // The configuration is sent as the payload of a PUT on the set-network URL.
            return TerminalRequest.Send<MobileNetworkConfiguration, object>(sn, RequestObject.Network, RequestCommand.Set, MobileNetworkAction.ClientMobileNetworkCfg, "PUT", Gateway.Url.nvSetMobileNetwork, configuration, onSuccess, onError, obj, ip, port, token);
        }

        public IRequest GetAPNInfo(string sn, Action<ResultInfo<APNs>> onSuccess, Action<ResultInfo<object>> onError, object obj, string ip, int port, string token)
        {
            // These calls have no port check, so they always go through TerminalRequest.Send with
            // whatever ip, port and token are given; the action is a literal number rather than a
            // MobileNetworkAction member.
            return TerminalRequest.Send<object, APNs>(sn, RequestObject.Network, RequestCommand.Get, 3, "GET", Gateway.Url.GetAPNInfo, null, onSuccess, onError, obj, ip, port, token);
        }

        public IRequest SetAPNInfo(string sn, APNs apns, Action<ResultInfo<MobileNetworkConfiguration>> onSuccess, Action<ResultInfo<object>> onError, object obj, string ip, int port, string token)
        {
            // The APN list is the PUT payload, while the success callback is typed for a
            // MobileNetworkConfiguration reply, so the reply is decoded as a full configuration.
            return TerminalRequest.Send<APNs, MobileNetworkConfiguration>(sn, RequestObject.Network, RequestCommand.Set, 3, "PUT", Gateway.Url.SetAPNInfo, apns, onSuccess, onError, obj, ip, port, token);
        }

        public IRequest GetFlightMode(string sn, Action<ResultInfo<FlightMode>> onSuccess, Action<ResultInfo<object>> onError, object obj, string ip, int port, string token)
        {
            return TerminalRequest.Send<object, FlightMode>(sn, RequestObject.Network, RequestCommand.Get, 4, "GET", Gateway.Url.GetFlightMode, null, onSuccess, onError, obj, ip, port, token);
        }

        public IRequest SetFlightMode(string sn, FlightMode flightMode, Action<ResultInfo<object>> onSuccess, Action<ResultInfo<object>> onError, object obj, string ip, int port, string token)
        {
            // The flight-mode object is sent as given in a PUT; success reports no data.
            return TerminalRequest.Send<FlightMode, object>(sn, RequestObject.Network, RequestCommand.Set, 4, "PUT", Gateway.Url.SetFlightMode, flightMode, onSuccess, onError, obj, ip, port, token);
        }

        public IRequest GetHardwareState(string sn, Action<ResultInfo<HardwareState>> onSuccess, Action<ResultInfo<object>> onError, object obj, string ip, int port, string token)
        {
            // Module state is read with a GET and no payload and decoded as HardwareState.
            return TerminalRequest.Send<object, HardwareState>(sn, RequestObject.Network, RequestCommand.Get, 5, "GET", Gateway.Url.GetHardwareState, null, onSuccess, onError, obj, ip, port, token);
        }

        public IRequest RestartHardware(string sn, Action<ResultInfo<object>> onSuccess, Action<ResultInfo<object>> onError, object obj, string ip, int port, string token)
        {
            // Restart uses Contract.ACTION_START as its command instead of a RequestCommand value,
            // and a POST with no body.
            return TerminalRequest.Send<object, object>(sn, RequestObject.Network, Contract.ACTION_START, 6, "POST", Gateway.Url.RestartHardware, null, onSuccess, onError, obj, ip, port, token);
        }

        public IRequest GetMobileNetStatus(string sn, Action<ResultInfo<MobileNetStatus>> onSuccess, Action<ResultInfo<object>> onError, object obj, string ip, int port, string token)
        {
            // Status is read with a plain GET and decoded as MobileNetStatus.
            return TerminalRequest.Send<object, MobileNetStatus>(sn, RequestObject.Network, RequestCommand.Get, 7, "GET", Gateway.Url.GetMobileNetStatus, null, onSuccess, onError, obj, ip, port, token);
        }
        #endregion
    }
}
