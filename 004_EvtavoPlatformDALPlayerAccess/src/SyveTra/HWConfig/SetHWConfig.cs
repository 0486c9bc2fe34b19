/*
 * Sends a HWConfigInfo to the device with serial number sn as an ObjectRequest placed on that
 * device's request queue. It reports completion through callbacks that wrap the outcome in a
 * ResultInfo<object> tagged with sn and the caller's obj.
 */
using Newtonsoft.Json;
using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Platform.DAL.Player.Access.SyveTra.SpotInspection;
using Evtavo.Platform.DAL.Player.Access.Session;
using Evtavo.Public.Net.Tcp;
using System;

namespace Evtavo.Platform.DAL.Player.Access.SyveTra.HWConfig
{
    public class SetHWConfig : ISetHWConfig
    {
        public IRequest SetHWConfigInfo(string sn, HWConfigInfo info, Action<ResultInfo<object>> onSucess, Action<ResultInfo<object>> onError, object obj = null)
        {
            ResultInfo<object> errorInfo = null;
            // The four leading bytes 54, 4, 2, 0 are passed to ObjectRequest as given. Because the
            // reply type is object, the success delegate copies only the code c and leaves t
            // unset.
            ObjectRequest<HWConfigInfo, object> objectReq = new ObjectRequest<HWConfigInfo, object>(54, 4, 2, 0, info, delegate (object o, int c)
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
            // With no queue for sn, nothing is sent: onError runs synchronously with the fixed
            // code 18 and null is returned. Callers must therefore handle a null IRequest.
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
