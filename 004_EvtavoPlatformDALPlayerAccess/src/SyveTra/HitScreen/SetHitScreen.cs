/*
 * Defines data contracts for a colored rectangle (position, size and ARGB color) and a point. It
 * also defines a class that sets, begins and ends a hit screen on the device session named by sn.
 * Each of the three methods builds an ObjectRequest with 52 as its first code and a different
 * second code. It attaches success and error callbacks that wrap outcomes in ResultInfo<object>,
 * then queues the request on the session's request queue and returns it. Set sends a HitScreenInfo
 * as the body, while begin and end send an empty string. With no session, the error callback runs
 * immediately and null is returned.
 */
using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Platform.DAL.Player.Access.Session;
using Evtavo.Public.Net.Tcp;
using System;
using System.Runtime.Serialization;

namespace Evtavo.Platform.DAL.Player.Access.SyveTra.HitScreen
{
    /// <summary>
    /// 发送点亮异形区域
    /// </summary>
    [DataContract]
    public class ShowColorInfo
    {
        /// <summary>
        /// 横坐标
        /// </summary>
        [DataMember(Name = "x")]
        public int X { get; set; }
        /// <summary>
        /// 纵坐标
        /// </summary>
        [DataMember(Name = "y")]
        public int Y { get; set; }
        /// <summary>
        /// 宽度
        /// </summary>
        [DataMember(Name = "width")]
        public int Width { get; set; }

        /// <summary>
        /// 高度
        /// </summary>
        [DataMember(Name = "height")]
        public int Height { get; set; }

        /// <summary>
        /// 颜色
        /// </summary>
        [DataMember(Name = "colorArgb")]
        public int ColorArgb { get; set; }
    }

    /// <summary>
    /// 点坐标信息
    /// </summary>
    [DataContract]
    public class PointInfo
    {
        /// <summary>
        /// x坐标
        /// </summary>
        [DataMember(Name = "x")]
        public int X { get; set; }

        /// <summary>
        /// y坐标
        /// </summary>
        [DataMember(Name = "y")]
        public int Y { get; set; }
    }

    /// <summary>
    /// 设置LCT开光阴影
    /// </summary>
    public class SetHitScreen : ISetHitScreen
    {
        /// <summary>
        /// Sends info as the body and reports only the reply code back, with no reply data in t.
        /// </summary>
        public IRequest SetHitScreenInfo(string sn, HitScreenInfo info,Action<ResultInfo<object>> onSucess,Action<ResultInfo<object>> onError, object obj = null)
        {
            ResultInfo<object> error = null;
            // Set uses 52 with 20, begin uses 52 with 21 and end uses 52 with 7; all three pass 1
            // as the third argument.
            ObjectRequest<HitScreenInfo, object> req = new ObjectRequest<HitScreenInfo, object>(52, 20, 1, 0, info, new Action<object, int>((o, c) =>
                {
                    // ErrorCode is filled with the reply's code c even on the success path.
                    ResultInfo<object> resultInfo = new ResultInfo<object>() { ErrorCode = c, obj = obj, Sn = sn };
                    if (onSucess != null)
                    {
                        onSucess(resultInfo);
                    }

                }), new Action<ErrorResult, int>((description, errorCode) =>
                {
                    // A new error result is built on each failure, with Description set only when
                    // an ErrorResult is supplied.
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

            // The request reaches the device only through this queue; with no session, onError
            // runs and the caller gets null.
            RequestQueue queue = SessionGroupManager.Instance.LCTSessionManager.GetRequestQueue(sn);
            if (queue != null)
            {
                queue.Add(req);
                return req;
            }
            else
            {
                error = new ResultInfo<object>() { t = null, obj = obj, Sn = sn, ErrorCode = (int)ResultError.eSessionNoFindErrorCode, Description = "CorrectTime" };
                if (onError != null)
                {
                    onError(error);
                }
            }
            return null;
        }

        /// <summary>
        /// Begin carries no settings, just an empty string body.
        /// </summary>
        public IRequest BeginHitScreen(string sn, Action<ResultInfo<object>> onSucess, Action<ResultInfo<object>> onError, object obj = null)
        {
            ResultInfo<object> error = null;
            // The code pair 52 and 21 is all that distinguishes this request from end, whose body
            // is the same empty string.
            ObjectRequest<string, object> req = new ObjectRequest<string, object>(52, 21, 1, 0, "", new Action<object, int>((o, c) =>
            {
                ResultInfo<object> resultInfo = new ResultInfo<object>() { ErrorCode = c, obj = obj, Sn = sn };
                if (onSucess != null)
                {
                    onSucess(resultInfo);
                }

            }), new Action<ErrorResult, int>((description, errorCode) =>
            {
                // Both callbacks receive the caller's obj and sn unchanged, so a caller can match
                // the answer to its call.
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

            // Same lookup by sn as in set; the request is returned only when it was queued.
            RequestQueue queue = SessionGroupManager.Instance.LCTSessionManager.GetRequestQueue(sn);
            if (queue != null)
            {
                queue.Add(req);
                return req;
            }
            else
            {
                error = new ResultInfo<object>() { t = null, obj = obj, Sn = sn, ErrorCode = (int)ResultError.eSessionNoFindErrorCode, Description = "CorrectTime" };
                if (onError != null)
                {
                    onError(error);
                }
            }
            return null;
        }

        /// <summary>
        /// End also sends an empty string; only the second code differs from begin.
        /// </summary>
        public IRequest EndHitScreen(string sn, Action<ResultInfo<object>> onSucess, Action<ResultInfo<object>> onError, object obj = null)
        {
            ResultInfo<object> error = null;
            // The second code here is 7, not part of the 20 and 21 pair used by set and begin.
            ObjectRequest<string, object> req = new ObjectRequest<string, object>(52, 7, 1, 0, "", new Action<object, int>((o, c) =>
             {
                 // Success reports the reply code c through ErrorCode and leaves t null.
                 ResultInfo<object> resultInfo = new ResultInfo<object>() { ErrorCode = c, obj = obj, Sn = sn };
                 if (onSucess != null)
                 {
                     onSucess(resultInfo);
                 }

             }), new Action<ErrorResult, int>((description, errorCode) =>
             {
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

            // Without a session for sn, the error callback receives the no-session code and the
            // method returns null.
            RequestQueue queue = SessionGroupManager.Instance.LCTSessionManager.GetRequestQueue(sn);
            if (queue != null)
            {
                queue.Add(req);
                return req;
            }
            else
            {
                error = new ResultInfo<object>() { t = null, obj = obj, Sn = sn, ErrorCode = (int)ResultError.eSessionNoFindErrorCode, Description = "CorrectTime" };
                if (onError != null)
                {
                    onError(error);
                }
            }
            return null;
        }
    }
}
