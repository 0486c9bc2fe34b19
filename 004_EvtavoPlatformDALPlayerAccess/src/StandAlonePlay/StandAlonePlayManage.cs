/*
 * Reads and writes a device's U-disk playback settings, addressing the device by serial number and
 * reporting through success and error callbacks that receive ResultInfo objects carrying the
 * caller's obj and sn. Each operation has a session overload that queues a binary request with
 * what code 30 and type 11 on the device's main business session. A second overload takes ip, port
 * and token; it uses the HTTP gateway at one path when port is 16674 and otherwise delegates to
 * the session overload. StandAlonePlayManageInfo is the settings contract, with change
 * notification from ViewModelBase.
 */
using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Platform.DAL.Player.Access.DefineCommand;
using Evtavo.Platform.DAL.Player.Access.Session;
using Evtavo.Platform.Gateway;
using Evtavo.Platform.Global;
using System;
using System.Runtime.Serialization;
using Evtavo.Public.Net.Tcp;
using Evtavo.Platform.ViewModel;

namespace Evtavo.Platform.DAL.Player.Access.StandAlonePlay
{
    /// <summary>
    /// 脱机播放集合类
    /// </summary>
    public class StandAlonePlayManage
    {
        /// <summary>
        /// 获取脱机播放配置信息
        /// </summary>
        /// <param name="sn">设备序列号</param>
        /// <param name="onSuccess">成功返回</param>
        /// <param name="onError">失败返回</param>
        /// <param name="obj">被携带对象</param>
        /// <returns></returns>
        public IRequest GetStandAlonePlayInfo(string sn, Action<ResultInfo<StandAlonePlayManageInfo>> onSuccess, Action<ResultInfo<object>> onError, object obj = null)
        {
            // Declared outside both callbacks so the success callback can pass on whatever the
            // error callback last built; if that callback has not run, onError receives null.
            ResultInfo<Object> error = null;
            // A GET with no payload; the reply is already typed, so the success callback needs no
            // cast.
            ObjectRequest<object, StandAlonePlayManageInfo> individualMaintenanceRequest = new ObjectRequest<object, StandAlonePlayManageInfo>(
                30, Cmd.ACTION_GET, 11, Cmd.ARG_ZERO, null,
                (p1, c) =>
                {
                    StandAlonePlayManageInfo info = p1;
                    if (info != null)
                    {
                        var result = new ResultInfo<StandAlonePlayManageInfo>() { t = info, obj = obj, Sn = sn };
                        onSuccess?.Invoke(result);
                    }
                    else
                    {
                        onError?.Invoke(error);
                    }
                },
                (description, errorCode) =>
                {
                    // Built fresh on each error, replacing any earlier value in the shared
                    // variable.
                    error = new ResultInfo<object> { t = null, obj = obj, Sn = sn, ErrorCode = errorCode };
                    if (description != null)
                    {
                        error.Description = description.errorDiscription;
                    }
                    else
                    {
                        // When the device gives no description, the text comes from the localized
                        // resource key ErrorCodeInfo1.
                        error.Description = ResourceDictionaryManager.GetResource("ErrorCodeInfo1");
                    }
                    onError?.Invoke(error);
                });
            // The queue is looked up per sn; null means the device has no business session.
            var queue = SessionGroupManager.Instance.MainBusinessSessionManager.GetRequestQueue(sn);
            if (queue != null)
            {
                queue.Add(individualMaintenanceRequest);
                // Returned so the caller holds an IRequest for the queued command; the no-session
                // path below returns null after calling onError with code 0x12.
                return individualMaintenanceRequest;
            }
            error = new ResultInfo<object>() { t = null, obj = obj, Sn = sn, ErrorCode = 0x12, Description = "GetStandAlonePlayInfo() no session." };
            onError?.Invoke(error);
            return null;
        }
        /// <summary>
        /// 获取脱机播放配置信息（http协议）
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="onSuccess"></param>
        /// <param name="onError"></param>
        /// <param name="ip"></param>
        /// <param name="port"></param>
        /// <param name="token"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        public IRequest GetStandAlonePlayInfo(string sn, Action<ResultInfo<StandAlonePlayManageInfo>> onSuccess, Action<ResultInfo<object>> onError, string ip, int port, string token, object obj = null)
        {
            // Only port 16674 goes over HTTP; port 0 or any other value falls through to the
            // session overload.
            if (port.Equals(16674))
            {
                ResultInfo<Object> error = null;
                // A GET with no body; the reply string is deserialized into
                // StandAlonePlayManageInfo.
                GatewayHttpRequest.HttpGetRequestAsync("/terminal/core/v1/play/udisk/parameter", ip,port, token, (o, c) =>
                {
                    var result = JsonConvert.iJsonConvert.DeserializeObject<StandAlonePlayManageInfo>(o);
                    if (result != null)
                    {
                        var info = new ResultInfo<StandAlonePlayManageInfo>() { t = result, obj = obj, Sn = sn };
                        onSuccess?.Invoke(info);
                    }
                    else
                    {
                        onError?.Invoke(error);
                    }
                }, (description, errorCode) =>
                {
                    error = new ResultInfo<object> { t = null, obj = obj, Sn = sn, ErrorCode = errorCode };
                    if (description != null)
                    {
                        // Unlike the session path, the HTTP error text is the description object's
                        // ToString result.
                        error.Description = description.ToString();
                    }
                    onError?.Invoke(error);
                });
            }
            else
            {
                // The IRequest that the session overload returns is not passed on, so this
                // overload returns null on both paths.
                GetStandAlonePlayInfo(sn, onSuccess, onError, obj);
            }
            return null;
        }
        /// <summary>
        /// 设置脱机播放配置信息
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="config"></param>
        /// <param name="onSuccess"></param>
        /// <param name="onError"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        public IRequest SetStandAlonePlayInfo(string sn, StandAlonePlayManageInfo config, Action<ResultInfo<StandAlonePlayManageInfo>> onSuccess, Action<ResultInfo<StandAlonePlayManageInfo>> onError, object obj = null)
        {
            // Shared by the success and error callbacks; t stays null unless the device echoes
            // back a settings object.
            ResultInfo<StandAlonePlayManageInfo> result = new ResultInfo<StandAlonePlayManageInfo> { t = null, obj = obj, Sn = sn };
            // Same what code and type as the GET, but with ACTION_SET and config as the payload.
            ObjectRequest<StandAlonePlayManageInfo, StandAlonePlayManageInfo> httpRequestMiddle = new ObjectRequest<StandAlonePlayManageInfo, StandAlonePlayManageInfo>
                (30, Cmd.ACTION_SET, 11, Cmd.ARG_ZERO, config,
                (o, c) =>
                 {
                     var v = o as StandAlonePlayManageInfo;
                     if (v != null)
                     {
                         result.t = v;
                     }
                     // Success is reported even when the reply is not a StandAlonePlayManageInfo,
                     // with t left null.
                     onSuccess?.Invoke(result);
                 },
                (description, errorCode) =>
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
                queue.Add(httpRequestMiddle);
                return httpRequestMiddle;
            }
            // With no session queue, the same error code 0x12 as the GET is delivered
            // synchronously before returning null.
            result.ErrorCode = 0x12;
            result.Description = "SetStandAlonePlayInfo() no session.";
            onError?.Invoke(result);
            return null;
        }
        /// <summary>
        /// 设置脱机播放配置信息（http协议）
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
        public IRequest SetStandAlonePlayInfo(string sn, StandAlonePlayManageInfo config, Action<ResultInfo<StandAlonePlayManageInfo>> onSuccess, Action<ResultInfo<StandAlonePlayManageInfo>> onError, string ip, int port, string token, object obj = null)
        {
            if (port.Equals(16674))
            {
                // Created only on the HTTP path and shared by both of its callbacks.
                var result = new ResultInfo<StandAlonePlayManageInfo> { t = null, obj = obj, Sn = sn };
                // Posts config as the body to the same path that the GET reads.
                GatewayHttpRequest.HttpPostRequestAsync("/terminal/core/v1/play/udisk/parameter", ip, port, token, config, (u, s) =>
                    {
                        var v = JsonConvert.iJsonConvert.DeserializeObject<StandAlonePlayManageInfo>(u);
                        if (v != null)
                        {
                            result.t = v;
                        }
                        // As in the session path, a reply that deserializes to null still counts
                        // as success, with t null.
                        onSuccess?.Invoke(result);
                    },
                   (description, errorCode) =>
                   {
                       result.ErrorCode = errorCode;
                       if (description != null)
                       {
                           result.Description = description.ToString();
                       }
                       onError?.Invoke(result);
                   });
            }
            else
            {
                // Delegates for any port but 16674, dropping the returned request as the GET
                // overload does.
                SetStandAlonePlayInfo(sn, config, onSuccess, onError, obj);
            }
            return null;
        }
    }
    /// <summary>
    /// 脱机播放配置定义类
    /// </summary>
    [DataContract]
    public class StandAlonePlayManageInfo : ViewModelBase
    {
        /// <summary>
        /// U盘文件播放功能启用状态
        /// </summary>
        [DataMember(Name = "enable")]
        public Boolean Enable
        {
            get { return _enable; }
            // SetProperty receives the name as a literal string, so renaming the property means
            // updating the string too.
            set { SetProperty(ref _enable, value, "Enable"); }
        }
        /// <summary>
        /// A new instance starts disabled, with zero duration and animation and a null file mode.
        /// </summary>
        private Boolean _enable;
        /// <summary>
        /// 图片播放间隔（单位：秒）
        /// </summary>
        [DataMember(Name = "duration")]
        public long Duration
        {
            get { return _duration; }
            set { SetProperty(ref _duration, value, "Duration"); }
        }
        private long _duration;
        /// <summary>
        /// 文件存储方式（列表播放，随机播放）
        /// </summary>
        [DataMember(Name = "fileMode")]
        public string FileMode
        {
            get { return _fileMode; }
            set { SetProperty(ref _fileMode, value, "FileMode"); }
        }
        private string _fileMode;
        /// <summary>
        /// 播放视频转场动画
        /// </summary>
        [DataMember(Name = "inAnimation")]
        public int InAnimation
        {
            get { return _inAnimation; }
            set { SetProperty(ref _inAnimation, value, "InAnimation"); }
        }
        private int _inAnimation;
    }
   
}
