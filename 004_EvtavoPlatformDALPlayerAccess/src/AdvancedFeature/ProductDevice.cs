/*
 * Asks a player, by serial number, which functions it supports, and hands back a version string
 * plus a set of yes/no flags. Two routes exist: a queued TCP request on the main business session
 * for that serial number, or an HTTP GET through the gateway when the port is 16674. Either way,
 * the result or the failure reaches the caller only through the success or error callback, wrapped
 * in a ResultInfo carrying the serial number and the caller's obj.
 */
using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Platform.DAL.Player.Access.Session;
using Evtavo.Platform.Gateway;
using Evtavo.Platform.ViewModel;
using Evtavo.Public.Net.Tcp;
using System;

namespace Evtavo.Platform.DAL.Player.Access.AdvancedFeature
{
    public class ProductDevice
    {
        public ProductDevice()
        {

        }

        /// <summary>
        /// Builds a request, puts it on the serial number's request queue, and returns it; if the
        /// serial number has no queue it reports through onError at once, before returning null.
        /// </summary>
        public IRequest GetProductDevice(string sn, Action<ResultInfo<ProductDeviceModel>> onSucess, 
            Action<ResultInfo<object>> onError,object obj = null)
        {
            // Shared by the error callback and the no-session branch below; each path builds a
            // fresh object before using it.
            ResultInfo<object> error = null;
            ObjectRequest<object, ProductDeviceModel> request = 
                new ObjectRequest<object, ProductDeviceModel>(0x38, 0x05, 0x01, 0x00, 
                null, (o, c) =>
                {
                    var deviceResult = o as ProductDeviceModel;
                    // A reply that is not a ProductDeviceModel calls neither callback, so the
                    // caller hears nothing.
                    if (deviceResult != null)
                    {
                        var result = new ResultInfo<ProductDeviceModel>();
                        result.t = deviceResult;
                        result.obj = obj;
                        result.Sn = sn;
                        
                        onSucess?.Invoke(result);
                    }
                }, (description, errorCode) =>
                {
                    error = new ResultInfo<object>();
                    error.t = null;
                    error.obj = obj;
                    error.Sn = sn;
                    error.ErrorCode = errorCode;
                    if (description != null)
                    {
                        error.Description = description.errorDiscription;
                    }
                    onError?.Invoke(error);
                });

            // A null queue means no main business session is open for this serial number.
            RequestQueue requestQueue = SessionGroupManager.Instance.MainBusinessSessionManager.GetRequestQueue(sn);
            if (requestQueue != null)
            {
                requestQueue.Add(request);
                return request;
            }

            error = new ResultInfo<object>();
            error.t = null;
            error.obj = obj;
            error.Sn = sn;
            // Code 18 is what callers see when no session is found.
            error.ErrorCode = 18;
            error.Description = "GetOTBUSBState() no session.";

            onError?.Invoke(error);
            return null;
        }

        /// <summary>
        /// When port is 16674 this goes over HTTP with ip and token; for any other port it falls
        /// back to the queued overload, and ip, port and token are ignored.
        /// </summary>
        public IRequest GetProductDevice(string sn, Action<ResultInfo<ProductDeviceModel>> onSucess,
            Action<ResultInfo<object>> onError, string ip, int port, string token, object obj = null)
        {
            if (port == 16674)
            {
               ResultInfo<object> error = null;

                GatewayHttpRequest.HttpGetRequestAsync("/terminal/core/v1/support/function/config", ip, port, token, (o, c) =>
                     {
                         // If deserialization yields null, neither callback runs.
                         ProductDeviceModel resultObj = JsonConvert.iJsonConvert.DeserializeObject<ProductDeviceModel>(o);
                         
                         if (resultObj != null)
                         {
                             var result = new ResultInfo<ProductDeviceModel>();
                             result.t = resultObj;
                             result.obj = obj;
                             result.Sn = sn;

                             onSucess?.Invoke(result);
                         }
                     }, (description, errorCode) => {
                         error = new ResultInfo<object>();
                         error.t = null;
                         error.obj = obj;
                         error.Sn = sn;
                         error.ErrorCode = errorCode;
                         if (description != null)
                         {
                             // Unlike the TCP path, which reads errorDiscription, the description
                             // here is turned into text with ToString.
                             error.Description = description.ToString();
                         }
                         onError?.Invoke(error);
                     }
                 );
            }
            else
            {
                GetProductDevice(sn, onSucess, onError, obj);
            }
            // Returns null on both branches; the request made by the fallback call is not passed
            // back.
            return null;
        }
    }

    /// <summary>
    /// Property names are lower-case to match the reply's keys; config_info holds the per-function
    /// flags.
    /// </summary>
    public class ProductDeviceModel
    {
        public string version { set; get; }
        public ConfigList config_info { set; get; }
    }

    /// <summary>
    /// Each flag tells whether the player supports that function.
    /// </summary>
    public class ConfigList
    {
        //机器重启
        public bool REBOOT { set; get; }
        //屏下电开关
        public bool SCREENPOWER { set; get; }
        //同步播放
        public bool SYNC_PLAY { set; get; }
        //视频源切换
        public bool VIDEO_SOURCE_SWITCH { set; get; }
        //升级
        public bool UPDATE { set; get; }
        //截屏
        public bool SCREENSHOT { set; get; }
        //timezone 设备时区
        public bool TIMEZONE { set; get; }
        //电源管理
        public bool POWER { set; get; }
        //声音管理
        public bool VOICE { set; get; }
        //亮度管理
        public bool LIGHT { set; get; }
        //系统升级
        public bool UPDATEOS { set; get; }
        public bool ValidityAndCompleteCron { get; set; }
    }
}
