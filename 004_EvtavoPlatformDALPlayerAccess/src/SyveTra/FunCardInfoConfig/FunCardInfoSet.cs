/*
 * Defines data contracts for function card settings and a class that sends them to, or reads them
 * from, the device session named by sn. Each card has port and connect indexes plus lists of
 * external devices and power entries. Each method builds an ObjectRequest with fixed numeric codes
 * and a success and an error callback. It adds that request to the session's request queue and
 * returns it without waiting for a reply. When no queue is found for sn, the error callback runs
 * at once with the no-session error code and the method returns null.
 */
using Newtonsoft.Json;
using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Platform.DAL.Player.Access.Session;
using Evtavo.Public.Net.Tcp;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Evtavo.Platform.DAL.Player.Access.SyveTra.FunCardInfoConfig
{
    /// <summary>
    /// 功能卡信息的列表
    /// </summary>
    [DataContract]
    public class FunCardInfoList
    {
        /// <summary>
        /// 功能卡列表
        /// </summary>
        [DataMember(Name = "FunCardList")]
        public List<FunCardInfo> FunCardList { get; set; }
    }

    /// <summary>
    /// 功能卡信息
    /// </summary>
    [DataContract]
    public class FunCardInfo
    {
        /// <summary>
        /// 端口索引
        /// </summary>
        [DataMember(Name = "portIndex")]
        public int PortIndex { get; set; }

        /// <summary>
        /// 连接索引
        /// </summary>
        [DataMember(Name = "connectIndex")]
        public int ConnectIndex { get; set; }

        /// <summary>
        /// 外设列表
        /// </summary>
        [DataMember(Name = "exDeviceBeanList")]
        public List<ExDeviceBeanInfo> ExDeviceBeanList { get; set; }

        /// <summary>
        /// 电源列表
        /// </summary>
        [DataMember(Name = "powerBeanList")]
        public List<PowerBeanInfo> PowerBeanList { get; set; }
    }

    /// <summary>
    /// 外设信息
    /// </summary>
    [DataContract]
    public class ExDeviceBeanInfo
    {
        /// <summary>
        /// 外设索引
        /// </summary>
        [DataMember(Name = "deviceIndex")]
        public int DeviceIndex { get; set; }

        /// <summary>
        /// 外设类型
        /// </summary>
        [DataMember(Name = "deviceType")]
        public int DeviceType { get; set; }
    }

    /// <summary>
    /// 电源信息
    /// </summary>
    [DataContract]
    public class PowerBeanInfo
    {
        /// <summary>
        /// 电源索引
        /// </summary>
        [DataMember(Name = "powerIndex")]
        public int PowerIndex { get; set; }

        /// <summary>
        /// 电源类型
        /// </summary>
        [DataMember(Name = "powerType")]
        public string PowerType { get; set; }

        /// <summary>
        /// 电源状态
        /// </summary>
        [DataMember(Name = "powerState")]
        public int PowerState { get; set; }
    }

    /// <summary>
    /// 设置LCT功能卡信息
    /// </summary>
    public class FunCardInfoSet : IFunCardInfoSet
    {
        /// <summary>
        /// Sends info as the request body; the reply object is ignored and the success callback
        /// receives a result whose t stays null.
        /// </summary>
        public IRequest SetFunCardInfo(string sn, FunCardInfoList info, Action<ResultInfo<object>> onSucess, Action<ResultInfo<object>> onError, object obj = null)
        {
            // One result instance is shared by both callbacks and by the no-session branch, so the
            // error paths write their code and description into the same object the success path
            // would pass.
            ResultInfo<object> result = new ResultInfo<object>() { t = null, obj = obj, Sn = sn };
            // The request is built with 66 and 23; the read method below uses 66 with 22.
            ObjectRequest<FunCardInfoList, object> req = new ObjectRequest<FunCardInfoList, object>(66, 23, 0, 0, info, new Action<object, int>((o, c) =>
            {
                if (onSucess != null)
                {
                    onSucess(result);
                }
            }), new Action<ErrorResult, int>((description, errorCode) =>
            {
                result.ErrorCode = errorCode;
                // A null ErrorResult leaves Description unset, but the error code is still
                // reported.
                if (description != null)
                {
                    result.Description = description.errorDiscription;
                }
                if (onError != null)
                {
                    onError(result);
                }
            }));
            // The queue is looked up only after the request is built, so with no session the
            // request is dropped and never queued.
            RequestQueue queue = SessionGroupManager.Instance.LCTSessionManager.GetRequestQueue(sn);
            if (queue != null)
            {
                // The callbacks run later, when the queued request is answered; the caller gets
                // the request back at once.
                queue.Add(req);
                return req;
            }
            else
            {
                result.ErrorCode = (int)ResultError.eSessionNoFindErrorCode;
                result.Description = "SetPowerInfo() no session.";
                if (onError != null)
                {
                    onError(result);
                }
            }
            return null;
        }

        /// <summary>
        /// Sends no body (null) and expects a FunCardInfoList in reply, delivered through
        /// onSuccess.
        /// </summary>
        public IRequest GetFunCardInfo(string sn, Action<ResultInfo<FunCardInfoList>> onSuccess, Action<ResultInfo<object>> onError, object obj = null)
        {
            ResultInfo<object> error = null;
            ResultInfo<FunCardInfoList> success = null;
            ObjectRequest<object, FunCardInfoList> req = new ObjectRequest<object, FunCardInfoList>(66, 22, 0, 0, null, new Action<object, int>((o, c) =>
                {
                    // A reply that is not a FunCardInfoList, including null, is dropped here, and
                    // neither callback runs for it.
                    var t = o as FunCardInfoList;
                    if (t != null)
                    {
                        success = new ResultInfo<FunCardInfoList>() { t = t, obj = obj, Sn = sn };
                        if (onSuccess != null)
                        {
                            onSuccess(success);
                        }
                    }
                }), new Action<ErrorResult, int>((description, errorCode) =>
                {
                    // Unlike the set method, each error builds its own result object with the
                    // caller's obj and sn.
                    error = new ResultInfo<object>() { t = null, obj = obj, Sn = sn, ErrorCode = errorCode };
                    if (description != null)
                    {
                        error.Description = description.errorDiscription;
                    }
                    if (onError != null)
                    {
                        onError(error);
                    }
                }));

            RequestQueue queue = SessionGroupManager.Instance.LCTSessionManager.GetRequestQueue(sn);
            if (queue != null)
            {
                queue.Add(req);
                return req;
            }
            else
            {
                // The no-session result is built in one step with the no-session code, and onError
                // is called before null is returned.
                error = new ResultInfo<object>() { t = null, obj = obj, Sn = sn, ErrorCode = (int)ResultError.eSessionNoFindErrorCode, Description = "GetFunCardInfo() no session." };
                if (onError != null)
                {
                    onError(error);
                }
            }
            return null;
        }
    }
}
