/*
 * Sends a list of tasks either to an HTTP gateway or through a session request queue, waits until
 * a callback reports the outcome, and returns a TaskModelT<T> carrying IsSuccess, FirstErrorCode
 * and reply data. Two wrapper methods build a one-task list from a single action, function name
 * and payload, then pass it to one of two list-executing overloads: one takes a typed
 * TaskModelT<T>, the other an untyped TaskArrayModel. In both overloads, a port equal to 16674
 * selects the HTTP branch, and any other port enqueues a NewObjectRequest on the queue found for
 * sn. The callbacks and the waiting code share a local Flag: success increments it, failure sets
 * it to 100, and WaitForFlag.WaitForSomeFlag receives it by reference with the step and count
 * arguments.
 */
using Newtonsoft.Json;
using Evtavo.Platform.DAL.Player.Access.Session;
using Evtavo.Platform.Gateway;
using Evtavo.Platform.Helper;
using System;

using System.Linq;
using System.Net.Sockets;

namespace Evtavo.Platform.DAL.Player.Access.TaskArray
{
    /// <summary>
    /// T is the type each reply is deserialized into; the class constraint lets the optional
    /// payload parameter default to null.
    /// </summary>
    public static class CommandT<T> where T : class
    {
        #region TaskModelT接口

        /// <summary>
        /// 包装
        /// 任务列表执行
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="action"></param>
        /// <param name="functionName"></param>
        /// <param name="obj"></param>
        /// <param name="asynchronousWaitingStep"></param>
        /// <param name="asynchronousWaitingTimes"></param>
        /// <returns></returns>
        public static TaskModelT<T> TaskListExecuteSet(string sn, byte action, string functionName, string path, string ip, int port, string token, object obj = null, int asynchronousWaitingStep = 100, int asynchronousWaitingTimes = 100)
        {
            // Building the task and running the call are both inside this try, so an exception
            // from either ends in the catch below.
            try
            {
                // This is the untyped TaskItem, whose Data is object, so obj can be any shape.
                var TaskItem = new TaskItem
                {
                    Action = action,
                    Type = functionName,
                    Data = obj
                };
                // The list holds this single task.
                var TaskModel = new TaskArrayModel();
                TaskModel.TaskArray.Add(TaskItem);
                // Because TaskModel is a TaskArrayModel, this resolves to the last overload. On
                // the HTTP branch that overload sends this item's Data by PUT whatever action was
                // given.
                var result = TaskListExecute(sn, TaskModel, path, ip, port, token, asynchronousWaitingStep, asynchronousWaitingTimes);
                // A null result means the wait ended without success and without a failure
                // callback having set Flag to 100.
                if (result == null)
                {
                    return null;
                }
                // The search runs over the list built here, not over the reply held in result.
                var sr = TaskModel.TaskArray.FirstOrDefault(x => x.Type == functionName);
                if (sr == null)
                {
                    return null;
                }
                return result;
            }
            catch (Exception)
            {
                // Every exception, including one thrown inside the called overload, becomes null,
                // the same value returned when the wait gives up.
                return null;
            }
            finally
            {

            }
        }

        /// <summary>
        /// 包装
        /// 任务列表执行
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="action"></param>
        /// <param name="functionName"></param>
        /// <param name="t"></param>
        /// <param name="asynchronousWaitingStep"></param>
        /// <param name="asynchronousWaitingTimes"></param>
        /// <returns></returns>
        public static TaskModelT<T> TaskListExecute(string sn, byte action, string functionName, string path, string ip, int port, string token, T t = null, int asynchronousWaitingStep = 100, int asynchronousWaitingTimes = 100)
        {
            // As in the wrapper above, any exception while building or sending makes the method
            // return null.
            try
            {
                // This is the typed form: Data holds a T, and on the HTTP path it is replaced with
                // the parsed reply.
                var TaskItem = new TaskItemT<T>
                {
                    Action = action,
                    Type = functionName,
                    Data = t
                };
                // A TaskModelT<T> makes this call resolve to the typed overload, which honours the
                // task's Action on the HTTP branch.
                var TaskModel = new TaskModelT<T>();
                TaskModel.TaskArray.Add(TaskItem);
                var result = TaskListExecute(sn, TaskModel, path, ip, port, token, asynchronousWaitingStep, asynchronousWaitingTimes);
                if (result == null)
                {
                    return null;
                }
                // On the HTTP branch, TaskModel and result are the same object, so this searches
                // the list that holds the reply; on the queue branch, result is the reply object
                // instead.
                var sr = TaskModel.TaskArray.FirstOrDefault(x => x.Type == functionName);
                if (sr == null)
                {
                    return null;
                }
                return result;
            }
            catch (Exception)
            {
                // Exceptions are swallowed and reported as null, just like a wait that gives up.
                return null;
            }
            finally
            {

            }
        }

        /// <summary>
        /// 任务列表执行
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="TaskModel"></param>
        /// <param name="path"></param>
        /// <param name="ip"></param>
        /// <param name="port"></param>
        /// <param name="token"></param>
        /// <param name="asynchronousWaitingStep"></param>
        /// <param name="asynchronousWaitingTimes"></param>
        /// <returns></returns>
        public static TaskModelT<T> TaskListExecute(string sn, TaskModelT<T> TaskModel, string path, string ip, int port, string token, int asynchronousWaitingStep = 100, int asynchronousWaitingTimes = 100)
        {
            // Flag is shared with the callbacks below: success adds one, failure sets 100, and the
            // wait and return logic read it afterwards.
            var Flag = 0;
            // Result starts as the caller's own model. The HTTP branch keeps this object, while
            // the queue branch's callbacks replace it with the reply.
            var Result = TaskModel;
            // Only this exact port value takes the HTTP branch; every other port goes through the
            // session request queue.
            if (port == 16674)
            {
                // Each task fires its own gateway request. The calls are not awaited, so the loop
                // finishes before any reply arrives, and the outcome is read only through the
                // callbacks.
                foreach (var item in Result.TaskArray)
                {
                    // Action is compared with HttpActionE values cast to byte.
                    switch (item.Action)
                    {
                        case (byte)HttpActionE.GET:
                            {
                                // A GET sends no body; item.Data is not sent and is only
                                // overwritten by the parsed reply.
                                GatewayHttpRequest.HttpGetRequestAsync(path,
                                                                        ip,
                                                                        port,
                                                                        token,
                                                                        (o, c) =>
                                                                        {
                                                                            // The task's Data is replaced in place with the
                                                                            // parsed body, so the caller's list and Result hold
                                                                            // the answer data. Result is the same object as the
                                                                            // list that was passed in.
                                                                            item.Data = JsonConvert.iJsonConvert.DeserializeObject<T>(o);
                                                                            Result.IsSuccess = true;
                                                                            Flag++;
                                                                        },
                                                                        (description, errorCode) =>
                                                                        {
                                                                            Result.IsSuccess = false;
                                                                            // FirstErrorCode carries the error code reported by
                                                                            // the failed gateway request.
                                                                            Result.FirstErrorCode = errorCode;
                                                                            // The value 100 marks a reported failure, and the
                                                                            // check after the wait looks for exactly this value.
                                                                            Flag = 100;
                                                                        });
                            }
                            break;
                        case (byte)HttpActionE.POST:
                            {
                                // A POST sends the task's current Data as the request body.
                                GatewayHttpRequest.HttpPostRequestAsync(path,
                                                            ip,
                                                            port,
                                                            token,
                                                            item.Data,
                                                            (o, c) =>
                                                            {
                                                                // As in the GET case, the reply body replaces the
                                                                // task's Data in the caller's list.
                                                                item.Data = JsonConvert.iJsonConvert.DeserializeObject<T>(o);
                                                                Result.IsSuccess = true;
                                                                Flag++;
                                                            },
                                                           (description, errorCode) =>
                                                           {
                                                               Result.IsSuccess = false;
                                                               Result.FirstErrorCode = errorCode;
                                                               Flag = 100;
                                                           });
                            }
                            break;
                        case (byte)HttpActionE.PUT:
                            {
                                // A PUT sends the task's current Data as the body, just as POST
                                // does.
                                GatewayHttpRequest.HttpPutRequestAsync(path,
                                                                       ip,
                                                                       port,
                                                                       token,
                                                                       item.Data,
                                                                       (o, c) =>
                                                                       {
                                                                           item.Data = JsonConvert.iJsonConvert.DeserializeObject<T>(o);
                                                                           Result.IsSuccess = true;
                                                                           Flag++;
                                                                       },
                                                                       (description, errorCode) =>
                                                                       {
                                                                           Result.IsSuccess = false;
                                                                           Result.FirstErrorCode = errorCode;
                                                                           Flag = 100;
                                                                       });
                            }
                            break;
                        // Any other Action sends nothing and never changes Flag. For a list made
                        // only of such tasks, no callback ever moves Flag.
                        default:
                            {
                                break;
                            }
                    }
                }
            }
            else
            {
                // The whole TaskModel goes out under the command CommandE.任务列表执行任务, with three
                // zero arguments. Either callback swaps Result for the reply object o.
                var request = new NewObjectRequest<TaskModelT<T>, TaskModelT<T>>((ushort)CommandE.任务列表执行任务,
                                                                                             0,
                                                                                             0,
                                                                                             0,
                                                                                             TaskModel,
                                                                                             (o, c) =>
                                                                                             {
                                                                                                 Result = o;
                                                                                                 Result.IsSuccess = true;
                                                                                                 Flag++;
                                                                                             },
                                                                                                  (o, c) =>
                                                                                                  {
                                                                                                      Result = o;
                                                                                                      Result.IsSuccess = false;
                                                                                                      // The error code comes from the first task in the
                                                                                                      // reply whose State is ERROR. For example, if the
                                                                                                      // reply holds a non-error task, then an ERROR task
                                                                                                      // with ErrorCode 5, then an ERROR task with
                                                                                                      // ErrorCode 7, FirstErrorCode becomes 5.
                                                                                                      var sr = Result.TaskArray.FirstOrDefault(x => x.State == (short)TaskArrayStateE.ERROR)?.ErrorCode;
                                                                                                      // If no task is in the ERROR state, or its ErrorCode
                                                                                                      // is null, FirstErrorCode is 0.
                                                                                                      Result.FirstErrorCode = sr ?? 0;
                                                                                                      Flag = 100;
                                                                                                  }
                                                                                  );
                // The queue is looked up by sn through the main business session manager.
                var requestQueue = SessionGroupManager.Instance.MainBusinessSessionManager.GetRequestQueue(sn);
                if (requestQueue != null)
                { requestQueue.Add(request); }
                else
                {
                    // When no queue is found for sn, the request is never queued and the method
                    // returns at once, without waiting, carrying the SN获取连接为空 code.
                    return new TaskModelT<T>() { FirstErrorCode = (int)EvtavoECode.SN获取连接为空, IsSuccess = false };
                }
            }
            // The method returns null only when the wait returns false and Flag is not 100. A
            // reported failure therefore still returns Result, with IsSuccess false and
            // FirstErrorCode set.
            if (!WaitForFlag.WaitForSomeFlag((byte)WaitE.接口等待类型, ref Flag, asynchronousWaitingStep, asynchronousWaitingTimes) && Flag != 100)
            {
                return null;
            }
            else
            {
                return Result;
            }
        }

        /// <summary>
        /// 任务列表执行
        /// 动态改数据结构
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="TaskModel"></param>
        /// <param name="path"></param>
        /// <param name="ip"></param>
        /// <param name="port"></param>
        /// <param name="token"></param>
        /// <param name="asynchronousWaitingStep"></param>
        /// <param name="asynchronousWaitingTimes"></param>
        /// <returns></returns>
        public static TaskModelT<T> TaskListExecute(string sn, TaskArrayModel TaskModel, string path, string ip, int port, string token, int asynchronousWaitingStep = 100, int asynchronousWaitingTimes = 100)
        {
            // Flag works the same way as in the typed overload: success adds one, failure sets
            // 100.
            var Flag = 0;
                // Result stays null until a callback runs. It is a new object here, never the
                // caller's TaskArrayModel.
                TaskModelT<T> Result = null;
            if (port == 16674)
            {
                // Only the first task's Data is sent, always by PUT, whatever Action the task
                // carries. An empty TaskArray makes FirstOrDefault return null, and reading Data
                // from it throws here.
                GatewayHttpRequest.HttpPutRequestAsync(path,
                                                                        ip,
                                                                        port,
                                                                        token,
                                                                        TaskModel.TaskArray.FirstOrDefault().Data,
                                                                        new Action<string, int>((o, c) =>
                                                                        {
                                                                            // The reply body is deserialized as a whole
                                                                            // TaskModelT<T>, unlike the typed overload, which
                                                                            // deserializes each reply into T and stores it in
                                                                            // the task's Data.
                                                                            Result = JsonConvert.iJsonConvert.DeserializeObject<TaskModelT<T>>(o);
                                                                            Result.IsSuccess = true;
                                                                            Flag++;
                                                                        }),
                              new Action<object, int>((description, errorCode) =>
                              {
                                  // A failure builds a new empty model, so the returned TaskArray
                                  // holds none of the sent tasks.
                                  Result = new TaskModelT<T>();
                                  Result.IsSuccess = false;
                                  // Result was created empty on the line above, so FirstErrorCode
                                  // takes the error code reported by the failed gateway request.
                                  Result.FirstErrorCode = errorCode;
                                  Flag = 100;
                              }));
            }
            else
            {
                // The untyped TaskArrayModel is sent, and the reply is read back as TaskModelT<T>,
                // which changes the data structure between request and reply.
                var request = new NewObjectRequest<TaskArrayModel, TaskModelT<T>>((ushort)CommandE.任务列表执行任务,
                                                                                             0,
                                                                                             0,
                                                                                             0,
                                                                                             TaskModel,
                                                                                             (o, c) =>
                                                                                             {
                                                                                                 Result = o;
                                                                                                 Result.IsSuccess = true;
                                                                                                 Flag++;
                                                                                             },
                                                                                                  (o, c) =>
                                                                                                  {
                                                                                                      Result = o;
                                                                                                      Result.IsSuccess = false;
                                                                                                      // As in the typed overload, the first ERROR task's
                                                                                                      // ErrorCode is taken, or 0 when there is none.
                                                                                                      var sr = Result.TaskArray.FirstOrDefault(x => x.State == (short)TaskArrayStateE.ERROR)?.ErrorCode;
                                                                                                      Result.FirstErrorCode = sr ?? 0;
                                                                                                      Flag = 100;
                                                                                                  }
                                                                                  );
                // The queue is again found by sn. Without one, the method returns below before
                // waiting.
                var requestQueue = SessionGroupManager.Instance.MainBusinessSessionManager.GetRequestQueue(sn);
                if (requestQueue != null)
                { requestQueue.Add(request); }
                else
                {
                    // This early return carries the SN获取连接为空 code and IsSuccess false, and the
                    // built request is dropped.
                    return new TaskModelT<T>() { FirstErrorCode = (int)EvtavoECode.SN获取连接为空, IsSuccess = false };
                }
            }
            // As above, null comes back only when the wait returns false and no failure set Flag
            // to 100. Otherwise Result is returned, which may hold a failure.
            if (!WaitForFlag.WaitForSomeFlag((byte)WaitE.接口等待类型, ref Flag, asynchronousWaitingStep, asynchronousWaitingTimes) && Flag != 100)
            {
                return null;
            }
            else
            {
                return Result;
            }
        }
        #endregion

    }
}
