/*
 * Sends a SpotInspectionInfo to the device with serial number sn by queueing an ObjectRequest with
 * header values 67, 0, 0, 0. It reports the outcome through onSucess or onError as a
 * ResultInfo<object> carrying sn and the caller's obj.
 */
using Newtonsoft.Json;
using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Platform.DAL.Player.Access.Session;
using Evtavo.Public.Net.Tcp;
using System;

namespace Evtavo.Platform.DAL.Player.Access.SyveTra.SpotInspection
{
    public class SetSpotInspectionConfig : ISetSpotInspectionConfig
    {
        public IRequest SetSpotInspectionInfo(string sn, SpotInspectionInfo info, Action<ResultInfo<object>> onSucess, Action<ResultInfo<object>> onError, object obj = null)
        {
            ResultInfo<object> errorInfo = null;
            ObjectRequest<SpotInspectionInfo, object> objectReq = new ObjectRequest<SpotInspectionInfo, object>(67, 0, 0, 0, info, delegate (object o, int c)
            {
                // ErrorCode holds c even on success, so callers can inspect it.
                ResultInfo<object> result = new ResultInfo<object>
                {
                    ErrorCode = c,
                    obj = obj,
                    Sn = sn
                };
                onSucess?.Invoke(result);
            }, delegate (ErrorResult description, int errorCode)
            {
                // On failure, ErrorCode comes from the request, and Description comes from the
                // ErrorResult when one is given; otherwise Description stays unset.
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
            // If the session manager has no queue for sn, the request is dropped, onError is
            // called at once with code 18, and null is returned.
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
