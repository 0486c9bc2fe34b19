/*
 * Starts and ends a scan board program update on the device session named by sn. It does so by
 * sending a ScanBoardStatus whose IsLocked flag is true to start and false to end. Both methods
 * send the same numeric codes (46, 4, 1, 0), so the flag in the body is the only thing that tells
 * the two requests apart. The request is queued on the session found by sn and returned; with no
 * session, the error callback runs at once and null is returned.
 */
using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Platform.DAL.Player.Access.Session;
using Evtavo.Public.Net.Tcp;
using System;

namespace Evtavo.Platform.DAL.Player.Access.SyveTra.HardWareProgramUpdate
{
    /// <summary>
    /// 扫描板状态
    /// </summary>
    public class ScanBoardProgramUpdate : IScanBoardProgramUpdate
    {
        public IRequest StartScanBoardProgramUpdate(string sn, Action<ResultInfo<object>> onSucess, Action<ResultInfo<object>> onError, object obj = null)
        {
            // IsLocked is serialized under the name state, so a start sends state set to true.
            ScanBoardStatus info = new ScanBoardStatus()
            {
                IsLocked = true 
            };
            ResultInfo<object> error = null;
            // The third argument is 1 here, where the function card and grid screen requests pass
            // 0.
            ObjectRequest<ScanBoardStatus, object> req = new ObjectRequest<ScanBoardStatus, object>(46, 4, 1, 0, info, new Action<object, int>((o, c) =>
                {
                    // Success carries the reply code c in ErrorCode and leaves t unset.
                    ResultInfo<object> resultInfo = new ResultInfo<object>() { ErrorCode = c, obj = obj, Sn = sn };
                    if (onSucess != null)
                    {
                        onSucess(resultInfo);
                    }
                }), new Action<ErrorResult, int>((description, errorCode) =>
                {
                    // A null ErrorResult leaves Description empty while the error code is still
                    // passed on.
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

            // Queuing is the only send path; if sn has no session, no request leaves this method.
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

        public IRequest EndScanBoardProgramUpdate(string sn, Action<ResultInfo<object>> onSucess, Action<ResultInfo<object>> onError, object obj = null)
        {
            // Same request as the start method except that state is sent as false.
            ScanBoardStatus info = new ScanBoardStatus()
            {
                IsLocked = false
            };
            ResultInfo<object> error = null;
            ObjectRequest<ScanBoardStatus, object> req = new ObjectRequest<ScanBoardStatus, object>(46, 4, 1, 0, info, new Action<object, int>((o, c) =>
            {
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

            // A missing session is reported through onError with the no-session code, and null is
            // returned instead of the request.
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

    /// <summary>
    /// 扫描板状态
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute]
    public class ScanBoardStatus
    {
        /// <summary>
        /// 是否上锁
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name="state")]
        public bool IsLocked { get; set; }
    }
}
