/*
 * Sends a common array-task request to the device named by sn over its main business session and
 * reports the outcome through callbacks. The short overload wraps one type, action and data triple
 * in a RequestData and hands it to the full overload. The full overload builds the request,
 * enqueues it on the session's request queue and returns it. Replies are wrapped in ResultInfo
 * together with the sn.
 */
using System;
using Evtavo.Platform.DAL.Player.Access.Session;
using Evtavo.Public.Net.Tcp;
using Evtavo.Platform.JsonConvert;

namespace Evtavo.Platform.DAL.Player.Access.Common
{
    public class ArrayTaskManager
    {
        public IRequest SendCommonPack(string sn, string type, byte action, Action<ResultInfo<RequestData>> onSuccess, Action<ResultInfo<RequestData>> onError, object obj = null)
        {
            var requestData = new RequestData();
            // A single TaskItem becomes the whole task array of the request.
            requestData.TaskArray.Add( new TaskItem{ Type = type, Action = action, Data = obj });

            return SendCommonPack(sn, requestData, onSuccess, onError);
        }

        public IRequest SendCommonPack(string sn, RequestData requestData, Action<ResultInfo<RequestData>> onSuccess, Action<ResultInfo<RequestData>> onError, object obj = null)
        {
            ResultInfo<RequestData> error = null;
            var request = new NewObjectRequest<RequestData, RequestData>((int)JobType.JTYPE_ARRAY_TASK, (int)ArrayTaskType.ARRAY_TASK_COMMON, 0, 0, requestData,
                (RequestData s, int c) =>
                {
                    var data = s;
                    // The obj given to this overload is carried back unchanged in every
                    // ResultInfo.
                    var result = new ResultInfo<RequestData> { t = data, obj = obj, Sn = sn };
                    onSuccess?.Invoke(result);
                },
                (RequestData f, int errorCode) =>
                {
                    var data = f;
                    error = new ResultInfo<RequestData> { t = data, obj = obj, Sn = sn, ErrorCode = errorCode};
                    onError?.Invoke(error);
                });
            // With no queue for this sn, nothing is sent. onError runs synchronously with
            // NOT_CONNECTED and the method returns null, so callers must handle both a null return
            // and an immediate callback.
            RequestQueue requestQueue = SessionGroupManager.Instance.MainBusinessSessionManager.GetRequestQueue(sn);
            if (requestQueue != null)
            {
                requestQueue.Add(request);
                return request;
            }
            error = new ResultInfo<RequestData> { t = null, obj = obj, Sn = sn, ErrorCode = (int)EmErrorCode.NOT_CONNECTED, Description = "SendCommonPack() no session." };
            onError?.Invoke(error);
            return null;
        }

    }
}
