/*
 * Reads and writes a device's boot logo settings (the logo image and its background color) over
 * one of two transports. Each operation has a session overload that builds an ObjectRequest and
 * adds it to the request queue that SessionGroupManager holds for the serial number. It also has
 * an overload taking ip, port and token, which calls the gateway over HTTP when port is 16674 and
 * otherwise falls through to the session overload. Results and failures reach the caller only
 * through the onSuccess and onError callbacks, wrapped in a ResultInfo that carries sn and the
 * caller's obj back unchanged.
 */
using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Platform.DAL.Player.Access.Session;
using Evtavo.Platform.Gateway;
using Evtavo.Platform.Global;
using Evtavo.Platform.JsonConvert;
using Evtavo.Public.Net.Tcp;
using System;

namespace Evtavo.Platform.DAL.Player.Access.StartingUpLogo
{
    /// <summary>
    /// Holds no fields; every call reaches the shared queues through SessionGroupManager.Instance,
    /// so any instance behaves the same.
    /// </summary>
    public class StartingUpLogoManage
    {
        /// <summary>
        /// 获取开机LOGO参数
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="onSuccess"></param>
        /// <param name="onError"></param>
        public IRequest GetStartingUpLogoConfig(string sn, Action<ResultInfo<StartingUpLogoManageInfo>> onSuccess, Action<ResultInfo<object>> onError, object obj = null)
        {
            // Declared before the request so the error callback and the no-session branch write
            // the same variable that the success callback hands to onError when the reply is not a
            // StartingUpLogoManageInfo.
            ResultInfo<object> error = null;
            // Sends no payload (null); the reply arrives as an object and is matched by type in
            // the success callback. The three session requests in this class share the first,
            // third and fourth arguments (2, 24, 0) and differ only in the second: 5 here, 4 for
            // the color, 13 for the logo.
            ObjectRequest<object, StartingUpLogoManageInfo> request = new ObjectRequest<object, StartingUpLogoManageInfo>(2, 5,
                24, 0, null, (o, c) =>
                {
                    // as yields null instead of throwing when the reply has another type, which
                    // sends the call down the onError branch.
                    StartingUpLogoManageInfo infoObj = o as StartingUpLogoManageInfo;
                    if (infoObj != null)
                    {
                        ResultInfo<StartingUpLogoManageInfo> result = new ResultInfo<StartingUpLogoManageInfo>() { t = infoObj, obj = obj, Sn = sn };
                        onSuccess?.Invoke(result);
                    }
                    else
                    {
                        if (onError != null)
                        {
                            onError(error);
                        }
                    }
                }, (description, errorCode) =>
                {
                    // A fresh ResultInfo is built per failure with the request layer's errorCode;
                    // the description falls back to the localized ErrorCodeInfo1 text when the
                    // request layer supplies none.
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
            // GetRequestQueue returns null when sn has no main business session, and then the
            // request is never sent.
            var queue = SessionGroupManager.Instance.MainBusinessSessionManager.GetRequestQueue(sn);
            if (queue != null)
            {
                queue.Add(request);
            }
            else
            {
                // Code 18 marks the no-session case; onError runs inside this call before null is
                // returned, so the null return tells the caller nothing was queued.
                error = new ResultInfo<object>() { t = null, obj = obj, Sn = sn, ErrorCode = 18, Description = "GetStartingUpLogoConfig() no session." };
                if (onError != null)
                {
                    onError(error);
                }
                return null;
            }
            // The queued request is returned for the caller to hold; its outcome still arrives
            // only through the callbacks.
            return request;
        }
        /// <summary>
        /// 获取开机LOGO参数
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="onSuccess"></param>
        /// <param name="onError"></param>
        /// <param name="ip"></param>
        /// <param name="port"></param>
        /// <param name="token"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        public IRequest GetStartingUpLogoConfig(string sn, Action<ResultInfo<StartingUpLogoManageInfo>> onSuccess, Action<ResultInfo<object>> onError, string ip, int port, string token, object obj = null)
        {
            // Port 16674 selects the HTTP gateway path; any other port ignores ip and token and
            // uses the session queue for sn.
            if (port == 16674)
            {
                ResultInfo<object> error = null;
                // The gateway call's return value is not kept, so this overload returns null in
                // both branches.
                GatewayHttpRequest.HttpGetRequestAsync($"/terminal/core/v1/boot/logo/info",ip,port,token, (o, c) =>
                {
                    // The gateway body o is parsed as JSON; when that yields null, neither
                    // onSuccess nor onError runs.
                    StartingUpLogoManageInfo infoObj = iJsonConvert.DeserializeObject<StartingUpLogoManageInfo>(o);
                    if (infoObj != null)
                    {
                        ResultInfo<StartingUpLogoManageInfo> result = new ResultInfo<StartingUpLogoManageInfo>() { t = infoObj, obj = obj, Sn = sn };
                        onSuccess?.Invoke(result);
                    }
                }, (description, errorCode) =>
                {
                    // Unlike the session path, there is no fallback text here: Description is
                    // assigned only when description is non-null.
                    error = new ResultInfo<object>() { t = null, obj = obj, Sn = sn, ErrorCode = errorCode };
                    if (description != null)
                    {
                        error.Description = description.ToString();
                    }
                    onError?.Invoke(error);
                });
            }
            else
            {
                // The IRequest from the session overload is dropped, so a caller of this overload
                // learns of a no-session failure only through onError.
                GetStartingUpLogoConfig(sn, onSuccess, onError, obj);
            }
            return null;
        }
        /// <summary>
        /// 设置开机LOGO背景颜色参数
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="colorHex"></param>
        /// <param name="onSuccess"></param>
        /// <param name="onError"></param>
        /// <returns></returns>
        public IRequest SetStartingUpColor(string sn, object colorHex, Action<ResultInfo<object>> onSuccess, Action<ResultInfo<object>> onError,  object obj = null)
        {
            // One ResultInfo is shared by the success, failure and no-session paths; on success it
            // is passed with t still null, because the write reports no data.
            ResultInfo<object> result = new ResultInfo<object>() { t = null, obj = obj, Sn = sn };
            // colorHex is passed through unchanged as the request payload.
            ObjectRequest<object, object> request = new ObjectRequest<object, object>(2, 4,
                24, 0, colorHex, (o, c) =>
                {
                    onSuccess?.Invoke(result);
                }, (description, errorCode) =>
                {
                    // Error fields are written onto the shared result before onError runs; with a
                    // null description, Description keeps whatever value it already had.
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
                // Same no-session contract as the read: code 18, a fixed message, onError invoked,
                // then null returned.
                result.ErrorCode = 18;
                result.Description = "SetStartingUpColor() no session.";
                if (onError != null)
                {
                    onError(result);
                }
                return null;
            }
            return request;
        }
        /// <summary>
        /// 设置开机LOGO背景颜色参数
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="colorHex"></param>
        /// <param name="onSuccess"></param>
        /// <param name="onError"></param>
        /// <param name="ip"></param>
        /// <param name="port"></param>
        /// <param name="token"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        public IRequest SetStartingUpColor(string sn, object colorHex, Action<ResultInfo<object>> onSuccess, Action<ResultInfo<object>> onError, string ip, int port, string token, object obj = null)
        {
            // Same port test as the read; on the HTTP path colorHex becomes the body of a PUT.
            if (port == 16674)
            {
                ResultInfo<object> result= new ResultInfo<object>() { t = null, obj = obj, Sn = sn };
                GatewayHttpRequest.HttpPutRequestAsync($"/terminal/core/v1/boot/logo/background/color", ip, port, token, colorHex, (o, c) =>
                {
                    // The response body o is ignored; success reports the shared result with t
                    // null.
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
            }
            else
            {
                // Falls back to the session queue; the returned request is discarded and this
                // method returns null.
                SetStartingUpColor(sn, colorHex, onSuccess, onError, obj);
            }
            return null;
        }
        /// <summary>
        /// 设置开机LOGO
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="imagePath"></param>
        /// <param name="onSuccess"></param>
        /// <param name="onError"></param>
        /// <returns></returns>
        public IRequest SetStartingUpLogo(string sn, object imagePath, Action<ResultInfo<object>> onSuccess, Action<ResultInfo<object>> onError, object obj = null)
        {
            ResultInfo<object> result = new ResultInfo<object>() { t = null, obj = obj, Sn = sn };
            // imagePath is passed through unchanged as payload, and only the second argument (13)
            // separates this request from the color write.
            ObjectRequest<object, object> request = new ObjectRequest<object, object>(2, 13,
                24, 0, imagePath, (o, c) =>
                {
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
                result.ErrorCode = 18;
                result.Description = "SetStartingUpLogo() no session.";
                onError?.Invoke(result);
                return null;
            }
            return request;
        }
        /// <summary>
        /// 设置开机LOGO
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="imagePath"></param>
        /// <param name="onSuccess"></param>
        /// <param name="onError"></param>
        /// <param name="ip"></param>
        /// <param name="port"></param>
        /// <param name="token"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        public IRequest SetStartingUpLogo(string sn, object imagePath, Action<ResultInfo<object>> onSuccess, Action<ResultInfo<object>> onError, string ip, int port, string token, object obj = null)
        {
            // The HTTP path sends imagePath in a PUT to the upload endpoint; other ports use the
            // session queue.
            if (port == 16674)
            {
                ResultInfo<object> result = new ResultInfo<object>() { t = null, obj = obj, Sn = sn };
                GatewayHttpRequest.HttpPutRequestAsync($"/terminal/core/v1/boot/logo/upload", ip, port, token, imagePath, (o, c) =>
                {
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
            }
            else
            {
                SetStartingUpLogo(sn, imagePath, onSuccess, onError, obj);
            }
            return null;
        }

    }
}
