/*
 * Builds device requests for RF and licensing work, keyed by a device serial number sn. Each
 * method wraps its payload and a pair of callbacks in a request object, then looks up that
 * device's queue in the main business session manager. If a queue exists, the method adds the
 * request and returns it. If not, it calls onError with ErrorCode.NotConnected and returns null.
 * Every ResultInfo it builds carries sn and the caller's obj back unchanged, so a caller can tell
 * which call a callback belongs to.
 */
using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Platform.DAL.Player.Access.Session;
using Evtavo.Public.Net.Tcp;
using Evtavo.Platform.ViewModel;
using System;

namespace Evtavo.Platform.DAL.Player.Access.RF
{
    public class RFManage
    {
        /// <summary>
        /// 下发授权信息
        /// </summary>
        /// <param name="data"></param>
        /// <param name="sn"></param>
        /// <param name="onSuccess"></param>
        /// <param name="onError"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        public IRequest DeliveringAuthorizationInfo(LicenceInfo data, string sn, Action<HardwareInfo> onSuccess,
            Action<ResultInfo<object>> onError, object obj = null)
        {
            // The failure lambda captures this local, and the no-session branch reuses it. It
            // holds only the most recent error built.
            ResultInfo<object> error = null; 

            // The request pairs the message type sent with the notification type expected back.
            // The licence data is its payload.
            var request = new ObjectRequest<object, HardwareInfo>(
                (int)RFMessageType.RF_DELIVERING_AUTHORIZATIONINFO_REQUEST,
                (int)RFMessageType.RF_DELIVERING_HARDWAREINFO_NOTIFICATION, 1, 0, data,
                (o, c) =>
                {
                    // This is a direct cast, so a reply of any other type throws
                    // InvalidCastException here. A null reply passes through as null.
                    onSuccess?.Invoke((HardwareInfo)o);
                },
                (description, errorCode) =>
                {
                    // The failure callback may get a null description. In that case Description
                    // stays unset and only ErrorCode explains the failure.
                    error = new ResultInfo<object>{ t = null, obj = obj, Sn = sn, ErrorCode = errorCode };
                    if (description != null)
                    {
                        error.Description = description.errorDiscription;
                    }
                    onError?.Invoke(error);
                }
            );

            // The queue is looked up on every call. A null result means no session exists for this
            // sn, so nothing is queued.
            RequestQueue queue = SessionGroupManager.Instance.MainBusinessSessionManager.GetRequestQueue(sn);
            if (queue != null)
            {
                queue.Add(request);
                return request;
            }
            else
            {
                // onError runs synchronously, before the null return. A caller must therefore cope
                // with the callback firing during the call, as well as with the null result.
                error =  new ResultInfo<object> { t = null, obj = obj, Sn = sn, ErrorCode = (int)ErrorCode.NotConnected, Description = "GetHardware() no session." };
                onError?.Invoke(error);
                return null;
            }
        }

        /// <summary>
        /// 获取芯片序列号
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="onSuccess"></param>
        /// <param name="onError"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        public IRequest GetHardware(string sn, Action<HardwareInfo> onSuccess,
            Action<ResultInfo<object>> onError, object obj = null)
        {
            ResultInfo<object> error = null;

            // The request has the same shape as in DeliveringAuthorizationInfo, with the same
            // reply type, but it sends no payload.
            var request2 = new ObjectRequest<object, HardwareInfo>(
                (int)RFMessageType.RF_GET_HARDWAREINFO_REQUEST,
                (int)RFMessageType.RF_DELIVERING_HARDWAREINFO_NOTIFICATION, 1, 0, null,
                (o, c) =>
                {
                    onSuccess?.Invoke((HardwareInfo)o);
                },
                (description, errorCode) =>
                {
                    error = new ResultInfo<object> { t = null, obj = obj, Sn = sn, ErrorCode = errorCode };
                    if (description != null)
                    {
                        error.Description = description.errorDiscription;
                    }
                    onError?.Invoke(error);
                }
            );

            RequestQueue queue = SessionGroupManager.Instance.MainBusinessSessionManager.GetRequestQueue(sn);
            if (queue != null)
            {
                queue.Add(request2);
                return request2;
            }
            else
            {
                error = new ResultInfo<object> { t = null, obj = obj, Sn = sn, ErrorCode = (int)ErrorCode.NotConnected, Description = "GetHardware() no session." };
                onError?.Invoke(error);
                return null;
            }
        }

        /// <summary>
        /// 获取授权管理是否开启以及授权码
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="onSuccess"></param>
        /// <param name="onError"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        public IRequest GetAuthorizationInfo(string sn, Action<AuthorizationManageInfo> onSuccess,
            Action<ResultInfo<object>> onError, object obj = null)
        {
            ResultInfo<object> error = null;

            // The reply is read as AuthorizationManageInfo. Its OverDue and LicenceInfo are handed
            // to onSuccess as received.
            var request = new ObjectRequest<object, AuthorizationManageInfo>(
                (int)RFMessageType.RF_GET_AUTHORIZATIONINFO_REQUEST,
                (int)RFMessageType.RF_DELIVERING_AUTHORIZATION_NOTIFICATION, 1, 0, null,
                (o, c) =>
                {
                    onSuccess?.Invoke((AuthorizationManageInfo)o);
                },
                (description, errorCode) =>
                {
                    error = new ResultInfo<object> { t = null, obj = obj, Sn = sn, ErrorCode = errorCode };
                    if (description != null)
                    {
                        error.Description = description.errorDiscription;
                    }
                    onError?.Invoke(error);
                }
            );

            RequestQueue queue = SessionGroupManager.Instance.MainBusinessSessionManager.GetRequestQueue(sn);
            if (queue != null)
            {
                queue.Add(request);
                return request;
            }
            else
            {
                error = new ResultInfo<object> { t = null, obj = obj, Sn = sn, ErrorCode = (int)ErrorCode.NotConnected, Description = "GetAllPlaySolutionDiscriptions() no session." };
                onError?.Invoke(error);
                return null;
            }
        }

        /// <summary>
        /// 获取射频设置
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="requestData"></param>
        /// <param name="onSuccess"></param>
        /// <param name="onError"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        public IRequest GetRFInfo(string sn, RequestData requestData, Action<ResultInfo<RequestData>> onSuccess,
            Action<ResultInfo<RequestData>> onError, object obj = null)
        {
            ResultInfo<RequestData> error = null;

            // RequestData is both the payload type and the reply type. Both callbacks wrap it in
            // ResultInfo<RequestData> rather than passing it through bare.
            var request = new NewObjectRequest<RequestData, RequestData>(
                (int)SystemMessageType.SYSTEM_GET_RFINFO_REQUEST,
                0, 0, 0, requestData,
                (o, c) =>
                {
                    // The "as" cast yields null for a reply of another type, so onSuccess still
                    // fires, with t null, instead of throwing.
                    RequestData oo = o as RequestData;
                    var result = new ResultInfo<RequestData>
                    {
                        t = oo,
                        obj = obj,
                        Sn = sn
                    };
                    onSuccess?.Invoke(result);

                },
                (f,errorCode) =>
                {
                    // The failure payload is carried in t, so a caller can read whatever data came
                    // back with the error. Description is never set on this path, unlike the
                    // ObjectRequest-based methods.
                    RequestData ff = f as RequestData;
                    error = new ResultInfo<RequestData>
                    {
                        t = ff,
                        obj = obj,
                        Sn = sn,
                        ErrorCode = errorCode
                    };
                    onError?.Invoke(error);
                }
            );

            RequestQueue queue = SessionGroupManager.Instance.MainBusinessSessionManager.GetRequestQueue(sn);
            if (queue != null)
            {
                queue.Add(request);
                return request;
            }
            else
            {
                // With no session, t is null because no reply exists.
                error = new ResultInfo<RequestData> { t = null, obj = obj, Sn = sn, ErrorCode = (int)ErrorCode.NotConnected, Description = "GetRFInfo() no session." };
                onError?.Invoke(error);
                return null;
            }
        }

        /// <summary>
        /// 设置射频设置
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="requestData"></param>
        /// <param name="onSuccess"></param>
        /// <param name="onError"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        public IRequest SetRFInfo(string sn, RequestData requestData, Action<ResultInfo<RequestData>> onSuccess,
            Action<ResultInfo<RequestData>> onError, object obj = null)
        {
            ResultInfo<RequestData> error = null;

            // The caller's requestData is the payload sent. Success and failure wrap the reply in
            // the same way GetRFInfo does.
            var request = new NewObjectRequest<RequestData, RequestData>(
                (int)SystemMessageType.SYSTEM_GET_RFINFO_REQUEST,
                0, 0, 0, requestData,
                (o, c) =>
                {
                    RequestData oo = o as RequestData;
                    var result = new ResultInfo<RequestData>
                    {
                        t = oo,
                        obj = obj,
                        Sn = sn
                    };
                    onSuccess?.Invoke(result);

                },
                (f, errorCode) =>
                {
                    RequestData ff = f as RequestData;
                    error = new ResultInfo<RequestData>
                    {
                        t = ff,
                        obj = obj,
                        Sn = sn,
                        ErrorCode = errorCode
                    };
                    onError?.Invoke(error);
                }
            );

            RequestQueue queue = SessionGroupManager.Instance.MainBusinessSessionManager.GetRequestQueue(sn);
            if (queue != null)
            {
                queue.Add(request);
                return request;
            }
            else
            {
                // Here the fields are set one by one after construction. The result matches the
                // single-initializer form used by the other methods.
                error = new ResultInfo<RequestData> { t = null, obj = obj, Sn = sn };
                error.ErrorCode = (int)ErrorCode.NotConnected;
                error.Description = "GetHardwareExisted() no session.";
                onError?.Invoke(error);
                return null;
            }
        }
    }
}
