/*
 * Sends a terminal's acquisition settings as an AcquisitionInfo payload with command 54,
 * subcommand 4, as a SET operation. SetAcquisitionInfo builds the request, adds it to the queue
 * the LCT session manager holds for sn, and returns it. Outcomes are reported only through the
 * callbacks, both of which carry sn and the caller's obj. When no queue exists, it reports error
 * 18 at once and returns null.
 */
using System;
using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Platform.DAL.Player.Access.SyveTra.CommonData;
using Evtavo.Platform.DAL.Player.Access.Session;
using Evtavo.Public.Net.Tcp;
using System.Runtime.Serialization;

namespace Evtavo.Platform.DAL.Player.Access.SyveTra.AcquisitionConfig
{
    /// <summary>
    /// Payload keys are dataPeriod, isAutoRefresh and retryCount. No Order is set, and the values
    /// are passed through without any range check in this code.
    /// </summary>
    [DataContractAttribute]
    public class AcquisitionInfo
    {
        [DataMemberAttribute(Name ="dataPeriod")]
        public int DataPeriod { get; set; }

        [DataMemberAttribute(Name = "isAutoRefresh")]
        public bool IsAutoRefresh { get; set; }

        [DataMemberAttribute(Name = "retryCount")]
        public int RetryCount { get; set; }
    }

    public class SetAcquisitionConfig : ISetAcquisitionConfig
    {
        /// <summary>
        /// Goes through LCTSessionManager rather than the main business session manager used by the
        /// Ethernet calls, so the terminal needs a session with that manager for the request to be
        /// queued.
        /// </summary>
        public IRequest SetAcquisitionInfo(string sn, AcquisitionInfo info, Action<ResultInfo<object>> onSucess, Action<ResultInfo<object>> onError, object obj = null)
        {
            // Stays null unless the error lambda or the no-session branch fills it. The success
            // path builds its own separate result.
            ResultInfo<object> result = null;
            // Command 54, subcommand 4, SET, global selection, with info as the payload. Whatever
            // info holds, null included, is handed to the request unchanged.
            ObjectRequest<AcquisitionInfo, object> request = new ObjectRequest<AcquisitionInfo, object>(54,
                                                                                                         4,
                                                                                                         chkOperType.CHK_OPER_SET,
                                                                                                         chkObjSelType.CHK_OBJ_SEL_GLOBAL,
                                                                                                         info,
                                                                                                         (T, error) =>
                                                                                                         {
                                                                                                             // Success passes the callback's second argument
                                                                                                             // through as ErrorCode and leaves t unset, so the
                                                                                                             // caller gets a status but no data.
                                                                                                             ResultInfo<object> ret = new ResultInfo<object>()
                                                                                                             {
                                                                                                                 ErrorCode = error,
                                                                                                                 obj = obj,
                                                                                                                 Sn = sn
                                                                                                             };
                                                                                                             onSucess?.Invoke(ret);
                                                                                                         },
                                                                                                         (errorDicroption, errorCode) =>
                                                                                                         {
                                                                                                             result = new ResultInfo<object>()
                                                                                                             {
                                                                                                                 t = null,
                                                                                                                 obj = obj,
                                                                                                                 Sn = sn,
                                                                                                                 ErrorCode = errorCode,
                                                                                                             };
                                                                                                             // onError runs whether or not a description came
                                                                                                             // back. The check only guards the copy of
                                                                                                             // errorDiscription into Description.
                                                                                                             if (errorDicroption != null)
                                                                                                             {
                                                                                                                 result.Description = errorDicroption.errorDiscription;
                                                                                                             }
                                                                                                             onError?.Invoke(result);
                                                                                                         });

            // Looked up on each call. A null queue means no LCT session exists for this sn.
            RequestQueue requestQueue = SessionGroupManager.Instance.LCTSessionManager.GetRequestQueue(sn);
            if (requestQueue != null)
            {
                requestQueue.Add(request);
                return request;
            }
            else
            {
                // Error 18 marks that no queue exists for sn. The Description text is the same
                // "CorrectTime" used in CorrectionManager's no-session branches.
                result = new ResultInfo<object>()
                {
                    t = null,
                    obj = obj,
                    Sn = sn,
                    ErrorCode = 18,
                    Description = "CorrectTime"
                };
                // Reported synchronously, before the method returns null, so the caller must
                // handle onError even though no request object comes back.
                onError?.Invoke(result);
                return null;
            }
        }
    }
}
