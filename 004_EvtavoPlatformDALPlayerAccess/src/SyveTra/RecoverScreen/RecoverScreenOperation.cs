/*
 * Issues three requests to one device identified by sn: reading a terminal path, sending a
 * TerminalPathInfo for backup, and sending a notification with an empty body. Each method builds
 * an ObjectRequest, hands it to the queue that LCTSessionManager returns for sn, and returns the
 * request. When no queue exists, each method reports error code 18 through onError and returns
 * null. Results and errors are wrapped in a ResultInfo that carries sn and the caller's obj
 * unchanged, so callers can match responses to their own context.
 */
using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Platform.DAL.Player.Access.SyveTra.RecoverScreen;
using Evtavo.Platform.DAL.Player.Access.Session;
using Evtavo.Public.Net.Tcp;
using Newtonsoft.Json;
using System;

namespace Evtavo.Platform.DAL.Player.Access.SyveTra.RecoverScreen
{
    public class RecoverScreenOperation : IRecoverScreenOperation
    {
        /// <summary>
        /// Reads a path of the kind selected by pathype. The enum is cast to byte and becomes the
        /// third header value, so an underlying value above 255 would be truncated by the cast.
        /// </summary>
        public IRequest GetTerminalPathInfo(string sn, Pathype pathype, Action<ResultInfo<TerminalPathInfo>> onSucess, Action<ResultInfo<object>> onError, object obj = null)
        {
            ResultInfo<object> errorInfo = null;
            // An empty string is the request body, and the reply is typed as TerminalPathInfo.
            string info = "";
            ObjectRequest<string, TerminalPathInfo> objectReq = new ObjectRequest<string, TerminalPathInfo>(68, 0, (byte)pathype, 0, info, delegate (TerminalPathInfo o, int c)
            {
                // On success the parsed TerminalPathInfo is forwarded in t. Unlike the set
                // methods, the code c is not copied into ErrorCode.
                TerminalPathInfo t = o;
                ResultInfo<TerminalPathInfo> result = new ResultInfo<TerminalPathInfo>
                {
                    t = t,
                    obj = obj,
                    Sn = sn
                };
                onSucess?.Invoke(result);
            }, delegate (ErrorResult description, int errorCode)
            {
                // The error delegate assigns the outer errorInfo local rather than declaring a new
                // one. Description is filled only when the ErrorResult is non-null.
                errorInfo = new ResultInfo<object>
                {
                    t = null,
                    obj = obj,
                    Sn = sn,
                    ErrorCode = errorCode
                };
                if (description != null)
                {
                    errorInfo.Description = description.errorDiscription;
                }
                onError?.Invoke(errorInfo);
            });
            RequestQueue requestQueue = SessionGroupManager.Instance.LCTSessionManager.GetRequestQueue(sn);
            if (requestQueue != null)
            {
                requestQueue.Add(objectReq);
                return objectReq;
            }
            // With no queue for sn, onError fires before this method returns, with code 18, and
            // the caller gets null instead of a request object.
            errorInfo = new ResultInfo<object>
            {
                t = null,
                obj = obj,
                Sn = sn,
                ErrorCode = 18,
                Description = "CorrectTime"
            };
            onError?.Invoke(errorInfo);
            return null;
        }

        /// <summary>
        /// Sends info with header values 69, 0, 1, 0. SetNotifyScreenConfigResult uses the same 69,
        /// 0 prefix with 3 in third place, so the third value is the only header difference between
        /// the two.
        /// </summary>
        public IRequest SetBackups(string sn, TerminalPathInfo info, Action<ResultInfo<object>> onSucess, Action<ResultInfo<object>> onError, object obj = null)
        {
            ResultInfo<object> errorInfo = null;
            ObjectRequest<TerminalPathInfo, object> objectReq = new ObjectRequest<TerminalPathInfo, object>(69, 0, 1, 0, info, delegate (object o, int c)
            {
                // Success carries only the code c; t stays unset because the reply type is object.
                ResultInfo<object> result = new ResultInfo<object>
                {
                    ErrorCode = c,
                    obj = obj,
                    Sn = sn
                };
                onSucess?.Invoke(result);
            }, delegate (ErrorResult description, int errorCode)
            {
                errorInfo = new ResultInfo<object>
                {
                    t = null,
                    obj = obj,
                    Sn = sn,
                    ErrorCode = errorCode
                };
                if (description != null)
                {
                    errorInfo.Description = description.errorDiscription;
                }
                onError?.Invoke(errorInfo);
            });
            RequestQueue requestQueue = SessionGroupManager.Instance.LCTSessionManager.GetRequestQueue(sn);
            if (requestQueue != null)
            {
                requestQueue.Add(objectReq);
                return objectReq;
            }
            errorInfo = new ResultInfo<object>
            {
                t = null,
                obj = obj,
                Sn = sn,
                ErrorCode = 18,
                Description = "CorrectTime"
            };
            onError?.Invoke(errorInfo);
            return null;
        }

        /// <summary>
        /// Takes no payload from the caller and sends a fresh empty object as the body instead.
        /// </summary>
        public IRequest SetNotifyScreenConfigResult(string sn, Action<ResultInfo<object>> onSucess, Action<ResultInfo<object>> onError, object obj = null)
        {
            ResultInfo<object> errorInfo = null;
            object obj2 = new object();
            ObjectRequest<object, object> objectReq = new ObjectRequest<object, object>(69, 0, 3, 0, obj2, delegate (object o, int c)
            {
                ResultInfo<object> result = new ResultInfo<object>
                {
                    ErrorCode = c,
                    obj = obj,
                    Sn = sn
                };
                // Callers receive the same ResultInfo shape as from SetBackups, so one handler can
                // serve both.
                onSucess?.Invoke(result);
            }, delegate (ErrorResult description, int errorCode)
            {
                errorInfo = new ResultInfo<object>
                {
                    t = null,
                    obj = obj,
                    Sn = sn,
                    ErrorCode = errorCode
                };
                if (description != null)
                {
                    errorInfo.Description = description.errorDiscription;
                }
                onError?.Invoke(errorInfo);
            });
            RequestQueue requestQueue = SessionGroupManager.Instance.LCTSessionManager.GetRequestQueue(sn);
            if (requestQueue != null)
            {
                requestQueue.Add(objectReq);
                return objectReq;
            }
            errorInfo = new ResultInfo<object>
            {
                t = null,
                obj = obj,
                Sn = sn,
                ErrorCode = 18,
                Description = "CorrectTime"
            };
            onError?.Invoke(errorInfo);
            return null;
        }
    }
}
