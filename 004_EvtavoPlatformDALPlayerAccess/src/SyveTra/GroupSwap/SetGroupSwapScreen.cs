/*
 * Defines grid screen display settings and a class that opens or closes that display on the device
 * session named by sn. The settings cover size, row and column counts, colors, line and font
 * settings, a mode and one cell to fill with a color. Both methods wrap a payload in an
 * ObjectRequest with fixed numeric codes and two callbacks, then add it to the session's request
 * queue and return it. If no session is found, they report a no-session error through onError and
 * return null. Open sends the whole info object, while close sends an empty string.
 */
using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Platform.DAL.Player.Access.Session;
using Evtavo.Public.Net.Tcp;
using System;
using System.Runtime.Serialization;

namespace Evtavo.Platform.DAL.Player.Access.SyveTra.GroupSwap
{
    /// <summary>
    /// 组双发信息
    /// </summary>
    [DataContract]
    public class GroupSwapScreenInfo
    {
        /// <summary>
        /// 屏幕宽度
        /// </summary>
        [DataMember(Name="width")]
        public int Width { get; set; }

        /// <summary>
        /// 屏幕高度
        /// </summary>
        [DataMember(Name="height")]
        public int Height {get;set;}

        /// <summary>
        /// 屏幕行数量
        /// </summary>
        [DataMember(Name="rowCount")]
        public int RowCount { get; set; }

        /// <summary>
        /// 屏幕列数量
        /// </summary>
        [DataMember(Name = "colCount")]
        public int ColCount { get; set; }

        /// <summary>
        /// 背景颜色
        /// </summary>
        [DataMember(Name = "bgColor")]
        public int BgColor { get; set; }

        /// <summary>
        /// 线条颜色
        /// </summary>
        [DataMember(Name = "lineColor")]
        public int LineColor { get; set; }

        /// <summary>
        /// 线条宽度
        /// </summary>
        [DataMember(Name = "lineWidth")]
        public int LineWidth { get; set; }

        /// <summary>
        /// 文本颜色
        /// </summary>
        [DataMember(Name = "fontColor")]
        public int FontColor { get; set; }

        /// <summary>
        /// 文本大小
        /// </summary>
        [DataMember(Name = "fontSize")]
        public int FontSize { get; set; }

        /// <summary>
        /// 高亮度模式
        /// </summary>
        [DataMember(Name = "mode")]
        public int Mode { get; set; }

        /// <summary>
        /// 要填充背景的行数
        /// </summary>
        [DataMember(Name = "paintRowIndex")]
        public int PaintRowIndex { get; set; }

        /// <summary>
        /// 要填充背景的列数
        /// </summary>
        [DataMember(Name = "paintColIndex")]
        public int PaintColIndex { get; set; }

        /// <summary>
        /// 填充背景的颜色
        /// </summary>
        [DataMember(Name = "paintColor")]
        public int PaintColor { get; set; }
    }

    /// <summary>
    /// 打开组双发信息
    /// </summary>
    public class SetGroupSwapScreen : ISetGroupSwapScreen
    {
        public IRequest OpenGroupSwapScreenInfo(string sn, GroupSwapScreenInfo info, Action<ResultInfo<object>> onSucess, Action<ResultInfo<object>> onError, object obj = null)
        {
            ResultInfo<object> error = null;
            // Open uses 57 with 6 and close uses 57 with 7; apart from the payload, this is the
            // only difference between the two requests.
            ObjectRequest<GroupSwapScreenInfo, object> req = new ObjectRequest<GroupSwapScreenInfo, object>(57, 6, 0, 0, info, new Action<object, int>((o, c) =>
                {
                    // A new result is built for each success, and ErrorCode carries the reply's
                    // int code c even on success, while t is left unset.
                    ResultInfo<object> resultInfo = new ResultInfo<object>() { ErrorCode = c, obj = obj,Sn = sn };
                    if (onSucess != null)
                    {
                        onSucess(resultInfo);
                    }
                }), new Action<ErrorResult, int>((description, errorCode) =>
                {
                    // The same local is reused by the no-session branch, but only one of the two
                    // paths ever fills it for a given call.
                    error = new ResultInfo<object>() { t = null, obj = obj, Sn = sn, ErrorCode = errorCode };
                    // A null ErrorResult still reports the error code, just without a description.
                    if (description != null)
                    {
                        error.Description = description.errorDiscription;
                    }
                    if (onError != null)
                    {
                        onError(error);
                    }
                }));

            // The request is added only when the session's queue exists; otherwise it is discarded
            // and the caller gets null.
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

        public IRequest CloseGroupSwapScreenInfo(string sn, Action<ResultInfo<object>> onSucess, Action<ResultInfo<object>> onError, object obj = null)
        {
            ResultInfo<object> error = null;
            // An empty string is the payload, which is why the request's body type is string
            // rather than settings.
            ObjectRequest<string, object> req = new ObjectRequest<string, object>(57, 7, 0, 0, "", new Action<object, int>((o, c) =>
            {
                // As with open, success passes the reply code c through ErrorCode, with no result
                // value.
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

            // The same queue lookup by sn as in open, so a missing session is reported through
            // onError, never thrown.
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
