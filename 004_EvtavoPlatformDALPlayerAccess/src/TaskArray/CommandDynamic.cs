/*
 * Sends a task-array command for one terminal, chosen by its serial number, through that
 * terminal's request queue. It reports the outcome by calling onCompleted with a TaskArrayModel
 * whose IsSuccess is 1 or 0. The call may come later from the request's success or failure
 * callback, or at once when the terminal has no queue.
 */
using System;
using System.Linq;
using Evtavo.Platform.DAL.Player.Access.Session;
using Evtavo.Public.Net.Tcp;

namespace Evtavo.Platform.DAL.Player.Access.TaskArray
{
    public static class CommandDynamic
    {
        public static Evtavo.Public.Net.Tcp.IRequest TaskArrayExecute(string sn, TaskArrayModel taskArrayModel,
          System.Action<TaskArrayModel> onCompleted)
        {
            // The request is built with command 153, three zero arguments and the caller's model
            // as the payload.
            NewObjectRequest<TaskArrayModel, TaskArrayModel> request = new NewObjectRequest<TaskArrayModel, TaskArrayModel>
                (153,
                0,
                0,
                0,
                taskArrayModel,
                (model, code) =>
                {
                    // If the reply model is null, onCompleted receives null, so handlers must cope
                    // with that.
                    if (model != null) model.IsSuccess = 1;
                    onCompleted?.Invoke(model);
                    return;
                },
                (model, code) =>
                {

                    // The first task with state 2 supplies the error code. If none exists,
                    // taskItem is null and the default error code is used.
                    var taskItem = model.TaskArray.FirstOrDefault(x=>x.State==2)?.ErrorCode;
                    // GetValueOrDefault turns a missing error code into the type's default, so a
                    // reply with no failed task still yields IsSuccess 0.
                    var testModel = new TaskArrayModel { FirstErrorCode= taskItem.GetValueOrDefault(), IsSuccess=0 };
                    onCompleted?.Invoke(testModel);
                    return;
                }
                );

            RequestQueue queue = SessionGroupManager.Instance.MainBusinessSessionManager.GetRequestQueue(sn);
            if (queue != null)
            {
                queue.Add(request);
                return request as IRequest;
            }
            else
            {
                // With no queue for this serial number, onCompleted runs synchronously with
                // FirstErrorCode 18 before null is returned. Callers therefore get the result
                // before they could hold a request handle.
                var testModel = new TaskArrayModel { FirstErrorCode = 18, IsSuccess = 0 };
                onCompleted?.Invoke(testModel);
                return null;
            }

        }
    }
}
