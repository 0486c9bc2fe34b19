/*
 * Drives a test-screen mode on the device with serial number sn. BeginTestScreen and EndTestScreen
 * send requests with empty bodies, and five setters send a window, solid color, gradient, grid or
 * location payload. Every method follows one pattern: build an ObjectRequest from four header
 * bytes, a body and two delegates, add it to the queue LCTSessionManager returns for sn, and
 * return it. The delegates wrap outcomes in a ResultInfo<object> with sn and the caller's obj, so
 * a handler can tell devices and calls apart. When no queue exists, onError runs at once with code
 * 18 and null is returned.
 */
using Newtonsoft.Json;
using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Platform.DAL.Player.Access.Session;
using Evtavo.Public.Net.Tcp;
using System;

namespace Evtavo.Platform.DAL.Player.Access.SyveTra.TestScreen
{
    public class SetTestScreen : ISetTestScreen
    {
        /// <summary>
        /// Sends header values 20, 21, 1, 0 with an empty string body; the caller supplies no
        /// payload.
        /// </summary>
        public IRequest BeginTestScreen(string sn, Action<ResultInfo<object>> onSucess, Action<ResultInfo<object>> onError, object obj = null)
        {
            ResultInfo<object> errorInfo = null;
            string info = "";
            ObjectRequest<string, object> objectReq = new ObjectRequest<string, object>(20, 21, 1, 0, info, delegate (object o, int c)
            {
                // On success, ErrorCode carries the code c that the request reported, and t stays
                // null because the reply is typed as object.
                ResultInfo<object> result = new ResultInfo<object>
                {
                    ErrorCode = c,
                    obj = obj,
                    Sn = sn
                };
                // onSucess is optional: a null delegate is skipped by the null-conditional call,
                // so the request still completes without notifying anyone.
                onSucess?.Invoke(result);
            }, delegate (ErrorResult description, int errorCode)
            {
                // The failure delegate writes into the method's errorInfo local. Description is
                // copied only when an ErrorResult is supplied, so a null one leaves Description
                // unset while ErrorCode still holds errorCode.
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
            // The queue lookup happens after the request is built, so a missing queue still costs
            // the construction but nothing is sent.
            RequestQueue requestQueue = SessionGroupManager.Instance.LCTSessionManager.GetRequestQueue(sn);
            if (requestQueue != null)
            {
                requestQueue.Add(objectReq);
                return objectReq;
            }
            // Reached only when GetRequestQueue returns null. Error code 18 is reported
            // synchronously, before the method returns, and objectReq is discarded without being
            // queued.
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
        /// Ends the mode. Callers get the same result shapes as from BeginTestScreen, so the two
        /// calls can share handlers.
        /// </summary>
        public IRequest EndTestScreen(string sn, Action<ResultInfo<object>> onSucess, Action<ResultInfo<object>> onError, object obj = null)
        {
            ResultInfo<object> errorInfo = null;
            string info = "";
            // The second value, 7 here against 21 in BeginTestScreen, is the only difference in
            // what the two calls send.
            ObjectRequest<string, object> objectReq = new ObjectRequest<string, object>(20, 7, 1, 0, info, delegate (object o, int c)
            {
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
            // As in BeginTestScreen, a missing queue yields code 18 and a null return.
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
        /// Sends a GradientColorInfo. The five setters share the header prefix 20, 20 and differ
        /// only in the third value: 1 SetWindow, 2 SetSolidColor, 3 SetGradientColor, 4
        /// SetGridColor, 5 SetLocation.
        /// </summary>
        public IRequest SetGradientColor(string sn, GradientColorInfo info, Action<ResultInfo<object>> onSucess, Action<ResultInfo<object>> onError, object obj = null)
        {
            ResultInfo<object> errorInfo = null;
            // The third value 3 is the only header difference from the other setters; the body
            // type GradientColorInfo comes from the first type argument.
            ObjectRequest<GradientColorInfo, object> objectReq = new ObjectRequest<GradientColorInfo, object>(20, 20, 3, 0, info, delegate (object o, int c)
            {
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
                // onError receives a ResultInfo<object> whatever the payload type, so one error
                // handler fits every method here.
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
        /// Sends a GridColorInfo with third header value 4; otherwise the flow is identical to
        /// SetGradientColor.
        /// </summary>
        public IRequest SetGridColor(string sn, GridColorInfo info, Action<ResultInfo<object>> onSucess, Action<ResultInfo<object>> onError, object obj = null)
        {
            ResultInfo<object> errorInfo = null;
            ObjectRequest<GridColorInfo, object> objectReq = new ObjectRequest<GridColorInfo, object>(20, 20, 4, 0, info, delegate (object o, int c)
            {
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
            // If sn has no queue, the grid info is neither sent nor kept for a later attempt, so
            // the caller must call again.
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
        /// Sends a LocationInfo with third header value 5, the highest among the setters.
        /// </summary>
        public IRequest SetLocation(string sn, LocationInfo info, Action<ResultInfo<object>> onSucess, Action<ResultInfo<object>> onError, object obj = null)
        {
            ResultInfo<object> errorInfo = null;
            ObjectRequest<LocationInfo, object> objectReq = new ObjectRequest<LocationInfo, object>(20, 20, 5, 0, info, delegate (object o, int c)
            {
                // The success result does not echo info back. Callers that need it can pass it
                // through obj, which is handed back as the same reference.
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
        /// Sends a SolidColorInfo with third header value 2.
        /// </summary>
        public IRequest SetSolidColor(string sn, SolidColorInfo info, Action<ResultInfo<object>> onSucess, Action<ResultInfo<object>> onError, object obj = null)
        {
            ResultInfo<object> errorInfo = null;
            // The SolidColorInfo fields color, grayscale, auto and autoSpeed are serialized as the
            // body, and their ranges are not checked here.
            ObjectRequest<SolidColorInfo, object> objectReq = new ObjectRequest<SolidColorInfo, object>(20, 20, 2, 0, info, delegate (object o, int c)
            {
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
                // For a failed call, ErrorCode is the errorCode passed by the request. For
                // example, a failure with 5 and no ErrorResult yields ErrorCode 5 and no
                // Description.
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
        /// Sends a WindowSettingInfo with third header value 1, the lowest among the setters.
        /// </summary>
        public IRequest SetWindow(string sn, WindowSettingInfo info, Action<ResultInfo<object>> onSucess, Action<ResultInfo<object>> onError, object obj = null)
        {
            ResultInfo<object> errorInfo = null;
            // X, Y, Width, Height and Show are sent as given; no bounds check on the rectangle
            // happens before queueing.
            ObjectRequest<WindowSettingInfo, object> objectReq = new ObjectRequest<WindowSettingInfo, object>(20, 20, 1, 0, info, delegate (object o, int c)
            {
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
            // GetRequestQueue is called on every invocation, so each call picks up whatever queue
            // the session manager holds for sn at that moment.
            RequestQueue requestQueue = SessionGroupManager.Instance.LCTSessionManager.GetRequestQueue(sn);
            if (requestQueue != null)
            {
                requestQueue.Add(objectReq);
                return objectReq;
            }
            // As in every method here, the fallback error carries sn and obj so the caller can
            // match it to this call.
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
