/*
 * Sets and reads EDID data and video control settings on a terminal by serial number. Each call is
 * one TCP ObjectRequest queued on the main business session for that serial number. Both setters
 * send their parameter object under the same bytes 39, 4, 1, 0 and report success with an empty
 * result, so the two calls differ only in their payload. The getters send no payload and hand the
 * reply to onSuccess. Without a queue, each method calls onError with ERROR_NO_SESSION
 * synchronously and returns null; otherwise it returns the queued request.
 */
using System;
using Evtavo.Public.Net.Tcp;
using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Platform.DAL.Player.Access.VideoControl.Parameter;
using Evtavo.Platform.DAL.Player.Access.Model;
using Evtavo.Platform.DAL.Player.Access.Session;

namespace Evtavo.Platform.DAL.Player.Access.VideoControl
{
    public class VideoManager : IVideoManager
    {
        /// <summary>
        /// One ResultInfo is created up front and shared by the success lambda, the error lambda
        /// and the no-session path. Success passes it with t = null; errors fill in ErrorCode and,
        /// when given, Description.
        /// </summary>
        public IRequest SetEdid(string sn, EdidParam edidParam, Action<ResultInfo<object>> onSuccess, Action<ResultInfo<object>> onError, object obj = null)
        {
            ResultInfo<object> result = new ResultInfo<object>() { t = null, obj = obj, Sn = sn };
            // The type arguments are the payload type and the reply type. With object as the reply
            // type, the reply body is not used.
            ObjectRequest<EdidParam, object> request = new ObjectRequest<EdidParam, object>((Byte)39,
                                                                             (Byte)4,
                                                                             (Byte)1,
                                                                             (Byte)0,
                                                                            edidParam,
                                                                            (o, c) =>
                                                                            {
                                                                                // The reply object o is ignored, so a successful set
                                                                                // carries no data back to the caller.
                                                                                if (onSuccess != null)
                                                                                    onSuccess(result);
                                                                            },
                                                                            (description, errorCode) =>
                                                                            {
                                                                                // The code is written onto the shared result, so
                                                                                // onError sees the code even when the reply has no
                                                                                // description.
                                                                                result.ErrorCode = errorCode;
                                                                                if (description != null)
                                                                                {
                                                                                    result.Description = description.errorDiscription;
                                                                                }
                                                                                
                                                                                if (onError != null)
                                                                                    onError(result);
                                                                            });
            RequestQueue requestQueue = SessionGroupManager.Instance.MainBusinessSessionManager.GetRequestQueue(sn);
            if (requestQueue != null)
            {
                requestQueue.Add(request);
                return request;
            }
            else
            {
                // Without a queue, the request is never queued, so neither lambda will run. The
                // shared result carries the no-session error to onError before null is returned.
                result.ErrorCode = (int)ErrorCode.ERROR_NO_SESSION;
                result.Description = "SetEdid() no session.";

                if (onError != null)
                    onError(result);
            }

            return null;
        }

        /// <summary>
        /// GetEdid sends no payload; it asks what 21 (EDID and accounts) for type 1 (EDID), not the
        /// video control command that GetVideoControlInfo sends.
        /// </summary>
        public IRequest GetEdid(string sn, Action<ResultInfo<EdidParam>> onSuccess, Action<ResultInfo<object>> onError, object obj = null)
        {
            // error is declared here so that both the error lambda and the no-session branch can
            // assign it. Each assignment makes a new ResultInfo.
            ResultInfo<object> error = null;
            ObjectRequest<object, EdidParam> request = new ObjectRequest<object, EdidParam>((Byte)21,
                                                                                (Byte)5,
                                                                                (Byte)1,
                                                                                (Byte)0,
                                                                                null,
                                                                                (o, c) =>
                                                                                {
                                                                                    // The reply goes through an as cast, and onSuccess
                                                                                    // runs even when the cast gives null, so a caller
                                                                                    // can receive t = null. GetVideoControlInfo instead
                                                                                    // skips onSuccess for a null reply.
                                                                                    EdidParam edid = o as EdidParam;
                                                                                    ResultInfo<EdidParam> getResult = new ResultInfo<EdidParam>() { t = edid, obj = obj, Sn = sn };
                                                                                    if (onSuccess != null)
                                                                                        onSuccess(getResult);

                                                                                },
                                                                                (description, errorCode) =>
                                                                                {
                                                                                    // The code is always set; Description stays null
                                                                                    // when the reply gives none.
                                                                                    error = new ResultInfo<object>() { t = null, obj = obj, Sn = sn, ErrorCode = errorCode };
                                                                                    if (description != null)
                                                                                    {
                                                                                        error.Description = description.errorDiscription;
                                                                                    }
                                                                                    if (onError != null)
                                                                                        onError(error);
                                                                                });

            RequestQueue requestQueue = SessionGroupManager.Instance.MainBusinessSessionManager.GetRequestQueue(sn);
            if (requestQueue != null)
            {
                requestQueue.Add(request);
                return request;
            }
            else
            {
                error = new ResultInfo<object>()
                {
                    t = null,
                    obj = obj,
                    Sn = sn,
                    ErrorCode = (int)ErrorCode.ERROR_NO_SESSION,
                    Description = "SetEdid() no session."
                };

                if (onError != null)
                    onError(error);
            }

            return null;
        }

        /// <summary>
        /// Reads video control settings with bytes 39, 5, 1, 0 and no payload.
        /// </summary>
        public IRequest GetVideoControlInfo(string sn, Action<ResultInfo<VideoControlInfo>> onSuccess, Action<ResultInfo<object>> onError, object obj = null)
        {
            ResultInfo<object> error = null;
            ObjectRequest<object, VideoControlInfo> request = new ObjectRequest<object, VideoControlInfo>((Byte)39,
                                                                                (Byte)5,
                                                                                (Byte)1,
                                                                                (Byte)0,
                                                                                null,
                                                                                (o, c) =>
                                                                                {
                                                                                    // o is already typed as VideoControlInfo through the
                                                                                    // request's reply type, so no cast is needed. A null
                                                                                    // reply reaches neither callback.
                                                                                    VideoControlInfo videoInfo = o;
                                                                                    if (videoInfo != null)
                                                                                    {
                                                                                        ResultInfo<VideoControlInfo> getResult = new ResultInfo<VideoControlInfo>() { t = videoInfo, obj = obj, Sn = sn };
                                                                                        if (onSuccess != null)
                                                                                            onSuccess(getResult);
                                                                                    }
                                                                                },
                                                                                (description, errorCode) =>
                                                                                {
                                                                                    error = new ResultInfo<object>() { t = null, obj = obj, Sn = sn, ErrorCode = errorCode };
                                                                                    if (description != null)
                                                                                    {
                                                                                        error.Description = description.errorDiscription;
                                                                                    }
                                                                                    if (onError != null)
                                                                                        onError(error);
                                                                                });

            RequestQueue requestQueue = SessionGroupManager.Instance.MainBusinessSessionManager.GetRequestQueue(sn);
            if (requestQueue != null)
            {
                requestQueue.Add(request);
                return request;
            }
            else
            {
                error = new ResultInfo<object>()
                {
                    t = null,
                    obj = obj,
                    Sn = sn,
                    ErrorCode = (int)ErrorCode.ERROR_NO_SESSION,
                    Description = "GetVideoControlInfo() no session."
                };

                if (onError != null)
                    onError(error);
            }

            return null;
        }

        /// <summary>
        /// Sends a whole VideoControlInfo under the same bytes as SetEdid. It uses the same
        /// shared-result pattern, so success returns t = null.
        /// </summary>
        public IRequest SetVideoControlInfo(string sn, VideoControlInfo videoInfo, Action<ResultInfo<object>> onSuccess, Action<ResultInfo<object>> onError, object obj = null)
        {
            ResultInfo<object> result = new ResultInfo<object>() { t = null, obj = obj, Sn = sn };
            ObjectRequest<VideoControlInfo, object> request = new ObjectRequest<VideoControlInfo, object>((Byte)39,
                                                                             (Byte)4,
                                                                             (Byte)1,
                                                                             (Byte)0,
                                                                            videoInfo,
                                                                            (o, c) =>
                                                                            {
                                                                                if (onSuccess != null)
                                                                                    onSuccess(result);
                                                                            },
                                                                            (description, errorCode) =>
                                                                            {
                                                                                result.ErrorCode = errorCode;
                                                                                if (description != null)
                                                                                {
                                                                                    result.Description = description.errorDiscription;
                                                                                }

                                                                                if (onError != null)
                                                                                    onError(result);
                                                                            });
            RequestQueue requestQueue = SessionGroupManager.Instance.MainBusinessSessionManager.GetRequestQueue(sn);
            if (requestQueue != null)
            {
                requestQueue.Add(request);
                return request;
            }
            else
            {
                // Reached only with no queue. The request was built but never queued, so neither
                // lambda will run.
                result.ErrorCode = (int)ErrorCode.ERROR_NO_SESSION;
                result.Description = "SetVideoControlInfo() no session.";

                if (onError != null)
                    onError(result);
            }

            return null;
        }
    }
}
