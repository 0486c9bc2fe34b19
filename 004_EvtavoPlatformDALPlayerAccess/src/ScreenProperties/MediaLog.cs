/*
 * Asks a device, by serial number, for the location of its play logs, and hands the result to
 * callbacks wrapped in ResultInfo with the caller's obj and sn. When port is 16674 the request
 * goes as an HTTP GET through the gateway and the JSON reply is deserialized. Otherwise a binary
 * request is queued on the device's main business session. Both paths share one error result
 * object built up front.
 */
using System.Collections.Generic;
using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Platform.DAL.Player.Access.DefineCommand;
using Evtavo.Platform.DAL.Player.Access.Session;
using System;
using System.Runtime.Serialization;
using Evtavo.Platform.Gateway;
namespace Evtavo.Platform.DAL.Player.Access.ScreenProperties
{
    public class MediaLog
    {
        public MediaLog()
        {
        }
       
        /// <summary>
        /// 获取日志FTP地址
        /// </summary>
        /// <returns></returns>
        public void GetLogFtpUrl(string sn, Action<ResultInfo<ModelMediaLog>> onSuccess, Action<ResultInfo<Object>> onError,
           object obj = null, string ip = "", int port = 0, string token = "")
        {
            // Built once before the branch; both error callbacks and the no-session case fill in
            // its ErrorCode and Description.
            ResultInfo<Object> result = new ResultInfo<Object> { t = null, obj = obj, Sn = sn };
            // Port 16674 selects the HTTP gateway; any other port, including the default 0, takes
            // the session path.
            if (port.Equals(16674))
            {
                GatewayHttpRequest.HttpGetRequestAsync("/terminal/core/v1/play/log/path", ip, port, token, (o, c) =>
                   {
                       var info = JsonConvert.iJsonConvert.DeserializeObject<ModelMediaLog>(o);
                       // A null deserialization result invokes neither callback.
                       if (info != null)
                       {
                           var modelMedialog = new ResultInfo<ModelMediaLog>() { t = info, obj = obj, Sn = sn };
                           onSuccess?.Invoke(modelMedialog);
                       }
                   }, (description, errorCode) =>
                   {
                       result.ErrorCode = errorCode;
                       if (description != null)
                       {
                           // The HTTP error text comes from ToString, while the session path below
                           // reads errorDiscription.
                           result.Description = description.ToString();
                       }
                       onError.Invoke(result);
                   });
                return;
            }
            // What code 53, a GET action, type 1, argument zero and no payload; the reply arrives
            // already typed as ModelMediaLog.
            var ftpLogUrlRequest = new ObjectRequest<Object, ModelMediaLog>(53,
                (byte)Cmd.ACTION_GET, 1, (short)Cmd.ARG_ZERO, null, (o, c) =>
                {
                    var info = o as ModelMediaLog;
                    if (info != null)
                    {
                        var modelMedialog = new ResultInfo<ModelMediaLog>() { t = info, obj = obj, Sn = sn };
                        onSuccess?.Invoke(modelMedialog);
                    }
                }, (description, errorCode) =>
                {
                    result.ErrorCode = errorCode;
                    if (description != null)
                    {
                        result.Description = description.errorDiscription;
                    }
                    onError.Invoke(result);
                });
            // Without a request queue for this sn, the call fails at once with error code 0x12
            // instead of waiting.
            var queue = SessionGroupManager.Instance.MainBusinessSessionManager.GetRequestQueue(sn);
            if (queue != null)
            {
                queue.Add(ftpLogUrlRequest);
                return;
            }
            result.Description = "SetColorTemperature() no session.";
            result.ErrorCode = 0x12;
            onError?.Invoke(result);
        }
        /// <summary>
        /// 获取日志文件明细
        /// </summary>
        public void GetDetailsLogFileInfo()
        {
        }
        


    }
   
    /// <summary>
    /// 媒体日志
    /// </summary>
    [DataContract]
    public class ModelMediaLog
    {
        /// <summary>
        /// 参数值
        /// </summary>
        [DataMember(Name ="url")]
        public string Value { get; set; }

        /// <summary>
        /// 文件列表
        /// </summary>
        [DataMember(Name="logList")]
        public List<string> ItemList { get; set; }
    }
}
