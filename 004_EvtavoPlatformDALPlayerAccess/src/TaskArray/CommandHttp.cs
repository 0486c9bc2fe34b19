/*
 * Sends task-array commands either as direct HTTP calls through GatewayHttpRequest or through the
 * task-array senders, and defines the task models those calls carry. Most methods branch on port
 * 16674. On that port they call a REST path and wrap the reply or error into ResultInfo or
 * TaskArrayModel for the callback; on any other port they hand the request to ArrayTaskManager or
 * CommandDynamic. SendCommonPack_GetPower instead turns a JSON task array of power types into a
 * series of awaited GET, PUT and POST calls and builds a reply array in the same order. Every
 * IRequest-returning method returns null, so results arrive only through callbacks.
 */
using System;
using System.Collections.Generic;
using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Platform.DAL.Player.Access.Session;
using Evtavo.Platform.Gateway;
using Evtavo.Platform.Global;
using Evtavo.Platform.JsonConvert;
using Evtavo.Platform.Model.Data;
using Newtonsoft.Json.Linq;

namespace Evtavo.Platform.DAL.Player.Access.TaskArray
{
    /// <summary>
    /// 使用Http发送命令帮助类
    /// </summary>
    public static class CommandHttp
    {
        /// <summary>
        /// 获取4G模式
        /// </summary>
        public static Evtavo.Public.Net.Tcp.IRequest Get4GModeVersion(string sn, Action<ResultInfo<object>> onSuccess, Action<ResultInfo<object>> onError, string ip, int port, string token, object obj = null)
        {
            ResultInfo<object> error = null;
            // The call is not awaited, so the method returns null at once and the outcome arrives
            // later through onSuccess or onError. The two empty strings and timeout -1 are passed
            // to GatewayHttpRequest unchanged.
            GatewayHttpRequest.HttpGetRequestAsync("/terminal/core/v1/softsim/info",
                 ip,
                 port,
                 token,
                 (o, c) =>
                 {
                     // The raw reply object goes into t as received, and the caller's obj is
                     // handed back unchanged next to the serial number.
                     ResultInfo<object> resultInfo = new ResultInfo<object>()
                     {
                         t = o,
                         obj = obj,
                         Sn = sn
                     };
                     onSuccess?.Invoke(resultInfo);
                 },
                //错误信息会考虑
                (description, errorCode) =>
                {
                    // On error t is null and ErrorCode holds the gateway's code; Description is
                    // filled only when a description object was supplied, using its ToString.
                    error = new ResultInfo<object>()
                    {
                        t = null,
                        obj = obj,
                        Sn = sn,
                        ErrorCode = errorCode,
                    };

                    if (description != null)
                    {
                        error.Description = description.ToString();
                    }
                    onError?.Invoke(error);
                },
                "",
                "",
                timeout: -1
                );
            return null;
        }

        /// <summary>
        /// 使用Gateway协议发送数据包
        /// </summary>
        public static Evtavo.Public.Net.Tcp.IRequest SendCommonPack_Get(
            string sn,
            RequestData requestData,
            Action<ResultInfo<RequestData>> onSuccess,
            Action<ResultInfo<RequestData>> onError,
            string path,
            string ip,
            int port,
            string token,
            object obj = null
        )
        {
            // Port 16674 takes a direct HTTP GET to the given path. Every other port sends the
            // same RequestData through ArrayTaskManager, which receives none of path, ip, port or
            // token.
            if(port == 16674)
            {
                ResultInfo<RequestData> error = null;

                Gateway.GatewayHttpRequest.HttpGetRequestAsync(path,
                     ip,
                     port,
                     token,
                     (o, c) =>
                     {
                         ResultInfo<RequestData> resultInfor;
                         // The single GET reply is copied into every task item: each item gets
                         // State 1 and its own JObject parsed from the reply text, so that text
                         // must be a JSON object. With an empty TaskArray the unchanged
                         // RequestData is still reported as a success.
                         if (requestData.TaskArray.Count > 0)
                         {
                             foreach (var taskItemT in requestData.TaskArray)
                            {
                                taskItemT.State = 1;
                                taskItemT.Data = JObject.Parse(o != null ? o.ToString() : null);
                            }
                        }
                         // t is the same RequestData instance the caller passed in, now with its
                         // items updated.
                         resultInfor = new ResultInfo<RequestData>()
                         {
                             t = requestData,
                             obj = obj,
                             Sn = sn
                         };
                         onSuccess?.Invoke(resultInfor);
                     },
                    //错误信息会考虑
                    (description, errorCode) =>
                    {
                        error = new ResultInfo<RequestData>()
                        {
                            t = null,
                             obj = obj,
                             Sn = sn,
                             ErrorCode = errorCode,
                        };

                         if (description != null)
                         {
                             error.Description = description.ToString();
                         }
                         onError?.Invoke(error);
                     },
                    "",
                    "",
                    timeout: -1
                    );
            }
            else
            {
                // A fresh ArrayTaskManager is used for each call; null is passed as the last
                // argument, so the caller's obj is not forwarded on this route.
                var commonRequester = new ArrayTaskManager();
                commonRequester.SendCommonPack(sn, requestData, onSuccess, onError, null);
            }

            return null;
        }

        /// <summary>
        /// 使用Gateway协议发送电源预约的数据包特定处理后，发给SDK在解析
        /// </summary>
        public static async void SendCommonPack_GetPower(
            string sn,
            string requestData,
            Action<string> onSuccess,
            Action<string, int> onError,
            string paths,
            string ip,
            int port,
            string token,
            object obj = null
        )
        {
            // The method is async void, so callers cannot await it, and control returns to the
            // caller at the first awaited request; results come only through the callbacks. Any
            // exception thrown inside the try block, including a JSON parse error on requestData,
            // is reported through onError with its message and HResult.
            try
            {
            // The same JSON text is read twice: as RequestData for the Data bodies that get sent,
            // and as JsonData for the type and action fields the loop branches on. Both views are
            // indexed by the same position, so their task orders must match.
            RequestData requestDatas = Newtonsoft.Json.JsonConvert.DeserializeObject<RequestData>(requestData);
            JsonData data = Newtonsoft.Json.JsonConvert.DeserializeObject<JsonData>(requestData);

            // The reply array is built alongside the input and ends with exactly one item per
            // input task, in input order.
            RequestData requestDataNew = new RequestData();

            ResultInfo<RequestData> error = null;

            foreach (TaskArrays oneJsonData in data.taskArray)
            {
                string path = "";
                // Each reply item is added before any request for it is made, with Action 5
                // whatever the input action was, State 0 and null Data. The callbacks below update
                // the last item in the list, which is this one while requests are awaited one at a
                // time.
                requestDataNew.TaskArray.Add(new Session.TaskItem()
                {
                    Type = oneJsonData.type,
                    Action = 5,
                    Data = null
                }); ;
                // Action 5 is a read: the type picks a GET path. An unlisted type leaves path as
                // the empty string, and that empty path is still passed to the GET.
                if (oneJsonData.action == 5)
                {
                    switch (oneJsonData.type)
                    {
                        case "MODE_POWER":
                            path = "/terminal/core//v1/power/info/mode";
                            break;
                        case "POLICY_FUNCTIONPOWER":
                            path = "/terminal/core/v1/multiFunction/power/time/task";
                            break;
                        case "STATUS_FUNCTIONPOWER":
                            path = "/terminal/core/v1/multiFunction/power/status";
                            break;
                        case "POLICY_RELAYPOWER":
                            path = "/terminal/core/v1/relay/native/power/time/task";
                            break;
                        case "STATUS_RELAYPOWER":
                            path = "/terminal/core/v1/relay/native/power/status";
                            break;
                        case "POLICY_SOLIDPOWER":
                            path = "/terminal/core/v1/relay/external/policy";
                            break;
                        case "STATUS_SOLIDPOWER":
                            path = "/terminal/core/v1/relay/external/status";
                            break;
                        case "EXIST_SOLIDPOWER":
                            path = "/terminal/core/v1/relay/external/existed";
                            break;
                    }
                    // Awaited, so reads go out one after another. On success the reply item gets
                    // State 1 and the parsed reply as Data; on failure it keeps State 0 and null
                    // Data, and only the local error is set.
                    await Gateway.GatewayHttpRequest.HttpGetRequestAsync(path,
                    ip,
                    port,
                    token,
                    (o, c) =>
                    {
                        if (requestDataNew.TaskArray.Count > 0)
                        {
                            requestDataNew.TaskArray[(requestDataNew.TaskArray.Count) - 1].State = 1;
                            requestDataNew.TaskArray[(requestDataNew.TaskArray.Count) - 1].Data  = JObject.Parse(o != null ? o.ToString() : null);
                        }
                    },
                   //错误信息会考虑
                   (description, errorCode) =>
                   {
                       error = new ResultInfo<RequestData>()
                       {
                           t = null,
                           obj = obj,
                           Sn = sn,
                           ErrorCode = errorCode,
                       };

                       if (description != null)
                       {
                           error.Description = description.ToString();
                       }
                   },
                   "",
                   "",
                   timeout: -1
                   );
                }

                // Action 4 is a write: the type picks a path, and the path then decides how the
                // body is built and which verb is used. An unlisted type leaves path empty, so no
                // branch below matches and nothing is sent. An action other than 4 or 5 only adds
                // the reply item.
                if (oneJsonData.action == 4)
                {
                    switch (oneJsonData.type)
                    {
                        case "MODE_POWER":
                            path = "/terminal/core/v1/power/info/mode/set";
                            break;
                        case "MANUAL_RELAYPOWER":
                            path = "/terminal/core/v1/relay/native/switchByType";
                            break;
                        case "POLICY_RELAYPOWER":
                            path = "/terminal/core/v1/relay/native/power/time/task";
                            break;
                        case "POLICY_FUNCTIONPOWER":
                            path = "/terminal/core/v1/multiFunction/power/time/task";
                            break;
                        case "STATUS_RELAYPOWER":
                            path = "/terminal/core/v1/relay/native/power/status";
                            break;
                        case "MANUAL_FUNCTIONPOWER":
                            path = "/terminal/core/v1/multiFunction/relay/switchByType";
                            break;
                    }

                    // Only the power-mode write uses PUT; every other write below uses POST.
                    if (path == "/terminal/core/v1/power/info/mode/set")
                    {
                        // The body comes from the input task being handled, which sits at the same
                        // index as the reply item just added.
                        var datas = requestDatas.TaskArray[(requestDataNew.TaskArray.Count) - 1].Data;
                        await Gateway.GatewayHttpRequest.HttpPutRequestAsync(path,
                        ip,
                        port,
                        token,
                        datas,
                        (o, c) =>
                        {
                            if (requestDataNew.TaskArray.Count > 0)
                            {
                                // Writes set only State; the reply item's Data stays null.
                                requestDataNew.TaskArray[(requestDataNew.TaskArray.Count) - 1].State = 1;
                        }
                        },
                       //错误信息会考虑
                       (description, errorCode) =>
                       {
                           error = new ResultInfo<RequestData>()
                           {
                               t = null,
                               obj = obj,
                               Sn = sn,
                               ErrorCode = errorCode,
                           };

                           if (description != null)
                           {
                               error.Description = description.ToString();
                           }
                       }
                       );
                    }

                    if (path == "/terminal/core/v1/relay/native/switchByType")
                    {
                        List<ManualRelayState> manualRelayStates = new List<ManualRelayState>();
                        // The current task's data is reshaped into type/status pairs before posting.
                        // Any other fields of ManualRelayPower are dropped from the body.
                        List<ManualRelayPower> manualRelayPowers = iJsonConvert.DeserializeObject<List<ManualRelayPower>>(requestDatas.TaskArray[(requestDataNew.TaskArray.Count) - 1].Data.ToString());
                        // Each element becomes one ManualRelayState, so a list of n relay entries
                        // posts an array of n type/status pairs in the same order.
                        foreach (var data2 in manualRelayPowers)
                        {
                            ManualRelayState manualRelayState = new ManualRelayState();
                            manualRelayState.type = data2.type;
                            manualRelayState.status = data2.status;
                            manualRelayStates.Add(manualRelayState);
                        }
                        await Gateway.GatewayHttpRequest.HttpPostRequestAsync(path,
                        ip,
                        port,
                        token,
                        manualRelayStates,
                        (o, c) =>
                        {
                            if (requestDataNew.TaskArray.Count > 0)
                            {
                                requestDataNew.TaskArray[(requestDataNew.TaskArray.Count) - 1].State = 1;
                        }
                        },
                         //错误信息会考虑
                         (description, errorCode) =>
                         {
                             error = new ResultInfo<RequestData>()
                             {
                                 t = null,
                                 obj = obj,
                                 Sn = sn,
                                 ErrorCode = errorCode,
                             };

                             if (description != null)
                             {
                                 error.Description = description.ToString();
                             }
                         }
                         );
                    }

                    // Unlike the two writes above, which use the task at the current index, this
                    // branch posts every input task whose Type is POLICY_FUNCTIONPOWER, one
                    // awaited POST per match. Example: an input with two such tasks, both with
                    // action 4, reaches this branch twice and posts both tasks each time, so four
                    // POSTs are sent in total.
                    if (path == "/terminal/core/v1/multiFunction/power/time/task")
                    {
                        // Selection is by Type alone, so a matching task whose action is 5 is
                        // posted here as well.
                        foreach (Session.TaskItem data2 in requestDatas.TaskArray)
                        {
                            if (data2.Type == "POLICY_FUNCTIONPOWER")
                            {
                                var datas = data2.Data;
                                await Gateway.GatewayHttpRequest.HttpPostRequestAsync(path,
                                ip,
                                port,
                                token,
                                datas,
                                (o, c) =>
                                {
                                    // Every successful POST sets State 1 on the same current reply
                                    // item, so one success among several POSTs is enough to mark
                                    // it.
                                    if (requestDataNew.TaskArray.Count > 0)
                                    {
                                        requestDataNew.TaskArray[(requestDataNew.TaskArray.Count) - 1].State = 1;
                                    }
                                },
                                 //错误信息会考虑
                                 (description, errorCode) =>
                                 {
                                     error = new ResultInfo<RequestData>()
                                     {
                                         t = null,
                                         obj = obj,
                                         Sn = sn,
                                         ErrorCode = errorCode,
                                     };

                                     if (description != null)
                                     {
                                         error.Description = description.ToString();
                                     }
                                 }
                                 );
                            }
                        }
                    }

                    // This is the same scan as the previous branch, for POLICY_RELAYPOWER tasks;
                    // each task's Data is sent unchanged as the body.
                    if (path == "/terminal/core/v1/relay/native/power/time/task")
                    {
                        foreach (Session.TaskItem data2 in requestDatas.TaskArray)
                        {
                            if (data2.Type == "POLICY_RELAYPOWER")
                            {
                                var datas = data2.Data;
                                await Gateway.GatewayHttpRequest.HttpPostRequestAsync(path,
                                ip,
                                port,
                                token,
                                datas,
                                (o, c) =>
                                {
                                    if (requestDataNew.TaskArray.Count > 0)
                                    {
                                        requestDataNew.TaskArray[(requestDataNew.TaskArray.Count) - 1].State = 1;
                                    }
                                },
                                 //错误信息会考虑
                                 (description, errorCode) =>
                                 {
                                     error = new ResultInfo<RequestData>()
                                     {
                                         t = null,
                                         obj = obj,
                                         Sn = sn,
                                         ErrorCode = errorCode,
                                     };

                                     if (description != null)
                                     {
                                         error.Description = description.ToString();
                                     }
                                 }
                                 );
                            }
                        }
                    }

                    // Status writes post each input task typed STATUS_RELAYPOWER, passing its Data
                    // straight through as the body.
                    if (path == "/terminal/core/v1/relay/native/power/status")
                    {
                        foreach (Session.TaskItem data2 in requestDatas.TaskArray)
                        {
                            if (data2.Type == "STATUS_RELAYPOWER")
                            {
                                await Gateway.GatewayHttpRequest.HttpPostRequestAsync(path,
                                ip,
                                port,
                                token,
                                data2.Data,
                                (o, c) =>
                                {
                                    if (requestDataNew.TaskArray.Count > 0)
                                    {
                                        requestDataNew.TaskArray[(requestDataNew.TaskArray.Count) - 1].State = 1;
                                    }
                                },
                                 //错误信息会考虑
                                 (description, errorCode) =>
                                 {
                                     error = new ResultInfo<RequestData>()
                                     {
                                         t = null,
                                         obj = obj,
                                         Sn = sn,
                                         ErrorCode = errorCode,
                                     };

                                     if (description != null)
                                     {
                                         error.Description = description.ToString();
                                     }
                                 }
                                 );
                            }
                        }
                    }

                    // MANUAL_FUNCTIONPOWER tasks are posted as they are, unlike MANUAL_RELAYPOWER,
                    // whose data is first reduced to type/status pairs.
                    if (path == "/terminal/core/v1/multiFunction/relay/switchByType")
                    {
                        foreach (Session.TaskItem data2 in requestDatas.TaskArray)
                        {
                            if (data2.Type == "MANUAL_FUNCTIONPOWER")
                            {
                                await Gateway.GatewayHttpRequest.HttpPostRequestAsync(path,
                                ip,
                                port,
                                token,
                                data2.Data,
                                (o, c) =>
                                {
                                    if (requestDataNew.TaskArray.Count > 0)
                                    {
                                        requestDataNew.TaskArray[(requestDataNew.TaskArray.Count) - 1].State = 1;
                                    }
                                },
                                 //错误信息会考虑
                                 (description, errorCode) =>
                                 {
                                     error = new ResultInfo<RequestData>()
                                     {
                                         t = null,
                                         obj = obj,
                                         Sn = sn,
                                         ErrorCode = errorCode,
                                     };

                                     if (description != null)
                                     {
                                         error.Description = description.ToString();
                                     }
                                 }
                                 );
                            }
                        }
                    }
                }
            }
            // The reply array replaces the input array on the deserialized request, so other
            // top-level fields read from requestData are returned as they were read. Items that
            // came from writes have null Data.
            requestDatas.TaskArray = requestDataNew.TaskArray;
            ResultInfo<RequestData> resultInfo = new ResultInfo<RequestData>();
            resultInfo.t = requestDatas;
            resultInfo.obj = obj;
            resultInfo.Sn = sn;
            // onSuccess is always called, even if every request failed; onError is called only
            // when an exception is thrown.
            onSuccess?.Invoke(iJsonConvert.SerializeObject(requestDatas, Newtonsoft.Json.Formatting.Indented));
            }
            catch (Exception ex)
            {
                // The exception's HResult is passed as the error code, so failures on this route
                // carry an exception code, not a gateway code.
                onError?.Invoke(ex.Message, ex.HResult);
            }
        }

        /// <summary>
        /// 使用Gateway协议发送数据包
        /// </summary>
        public static Evtavo.Public.Net.Tcp.IRequest SendCommonPack_Set(
            string sn,
            RequestData requestData,
            Action<ResultInfo<RequestData>> onSuccess,
            Action<ResultInfo<RequestData>> onError,
            string path,
            string ip,
            int port,
            string token,
            object obj = null
        )
        {
            // On port 16674 only the first task's Data is posted as the body. An empty TaskArray
            // on that port sends nothing, and neither callback fires. Other ports send the whole
            // RequestData through ArrayTaskManager.
            if (port == 16674) //终端
            {
                if (requestData.TaskArray.Count > 0)
                {
                    var datas = requestData.TaskArray[0].Data;
                    Gateway.GatewayHttpRequest.HttpPostRequestAsync(path,
                     ip,
                     port,
                     token,
                     datas,
                     (o, c) =>
                     {
                         // Success hands back the caller's RequestData as it was; the response
                         // body o is not read.
                         ResultInfo<RequestData> resultInfo = new ResultInfo<RequestData>()
                         {
                             t = requestData,
                             obj = obj,
                             Sn = sn
                         };
                         onSuccess?.Invoke(resultInfo);
                     },
                    //错误信息会考虑
                    (description, errorCode) =>
                    {
                        // Unlike the GET wrappers, the error result keeps the request in t, so the
                        // callback still has what was sent.
                        ResultInfo<RequestData> error = new ResultInfo<RequestData>()
                        {
                            t = requestData,
                            obj = obj,
                            Sn = sn,
                            ErrorCode = errorCode,
                        };

                        if (description != null)
                        {
                            error.Description = description.ToString();
                        }
                        onError?.Invoke(error);
                    }
                    );
                }
                
            }
            else
            {
                var commonRequester = new ArrayTaskManager();
                commonRequester.SendCommonPack(sn, requestData, onSuccess, onError, null);
            }
            return null;
        }

        /// <summary>
        /// 使用Gateway协议发送数据包
        /// </summary>
        public static Evtavo.Public.Net.Tcp.IRequest SendCommonPack_Put(
            string sn,
            RequestData requestData,
            Action<ResultInfo<RequestData>> onSuccess,
            Action<ResultInfo<RequestData>> onError,
            string path,
            string ip,
            int port,
            string token,
            object obj = null
        )
        {
            // This follows the same flow as SendCommonPack_Set, but the first task's Data goes out
            // with PUT.
            if (port == 16674)
            {
                if (requestData.TaskArray.Count > 0)
                {
                    var datas = requestData.TaskArray[0].Data;
                    Gateway.GatewayHttpRequest.HttpPutRequestAsync(path,
                     ip,
                     port,
                     token,
                     datas,
                     (o, c) =>
                     {
                         ResultInfo<RequestData> resultInfo = new ResultInfo<RequestData>()
                         {
                             t = requestData,
                             obj = obj,
                             Sn = sn
                         };
                         onSuccess?.Invoke(resultInfo);
                     },
                    //错误信息会考虑
                    (description, errorCode) =>
                    {
                        // As in SendCommonPack_Set, errors return the original RequestData
                        // together with the gateway error code.
                        ResultInfo<RequestData> error = new ResultInfo<RequestData>()
                        {
                            t = requestData,
                            obj = obj,
                            Sn = sn,
                            ErrorCode = errorCode,
                        };

                        if (description != null)
                        {
                            error.Description = description.ToString();
                        }
                        onError?.Invoke(error);
                    }
                    );
                }
            }
            else
            {
                // Other ports use the same ArrayTaskManager route as Get and Set; the choice of
                // HTTP verb applies only on the direct path.
                var commonRequester = new ArrayTaskManager();
                commonRequester.SendCommonPack(sn, requestData, onSuccess, onError, null);
            }
            return null;
        }

        /// <summary>
        /// 返回任务数组
        /// </summary>
        public static Evtavo.Public.Net.Tcp.IRequest TaskArrayExecute_Get(string sn, TaskArrayModel taskArrayModel, Action<TaskArrayModel> onCompleted, string path, string ip, int port, string token)
        {
            // Port 16674 fills the model from one GET. Any other port runs the model through
            // CommandDynamic.TaskArrayExecute with the same completion callback, and path, ip,
            // port and token are not used there.
            if(port == 16674)
            {
                Gateway.GatewayHttpRequest.HttpGetRequestAsync(path,
                 ip,
                 port,
                 token,
                 (o, c) =>
                 {
                     // Each item's Data is set to the deserialized response and IsSuccess to 1;
                     // FirstErrorCode is left unchanged on success.
                     if (taskArrayModel.TaskArray.Count > 0)
                     {
                         foreach (var taskItemT in taskArrayModel.TaskArray)
                        {
                             taskItemT.Data = iJsonConvert.DeserializeObject<object>(o);
                        }
                     }
                     // IsSuccess is an int flag here: 1 on success, 0 in the error model below.
                     taskArrayModel.IsSuccess = 1;
                    
                     onCompleted?.Invoke(taskArrayModel);
                 },
                    //错误信息会考虑
                    (description, errorCode) =>
                     {
                         // Errors come back in a fresh TaskArrayModel with an empty TaskArray, not
                         // in the caller's model, so the items that were sent are not returned
                         // with the failure.
                         TaskArrayModel taskArrayModelError = new TaskArrayModel()
                         {
                             FirstErrorCode = errorCode,
                             IsSuccess = 0
                         };

                         onCompleted?.Invoke(taskArrayModelError);
                     },
                        "",
                    "",
                    timeout: -1
                    );
            }
            else
            {
                CommandDynamic.TaskArrayExecute(sn, taskArrayModel, onCompleted);
            }

            return null;
        }

        /// <summary>
        /// 分发返回执行结果
        /// </summary>
        public static Evtavo.Public.Net.Tcp.IRequest TaskArrayExecute_Set(string sn, TaskArrayModel taskArrayModel, Action<TaskArrayModel> onCompleted, string path, string ip, int port, string token)
        {
            // On port 16674 the first item's Data is posted. Success sets IsSuccess to 1 on the
            // caller's own model without reading the response; errors produce a new empty model
            // carrying only FirstErrorCode and IsSuccess 0.
            if (port == 16674)
            {
                if (taskArrayModel.TaskArray.Count > 0)
                {
                    // Only the first item's Data is posted. With an empty array on port 16674,
                    // onCompleted never fires.
                    object datas = taskArrayModel.TaskArray[0].Data;
                    Gateway.GatewayHttpRequest.HttpPostRequestAsync(path,
                     ip,
                     port,
                     token,
                     datas,
                     (o, c) =>
                     {
                         taskArrayModel.IsSuccess = 1;
                         onCompleted?.Invoke(taskArrayModel);
                     },
                        //错误信息会考虑
                        (description, errorCode) =>
                         {
                             TaskArrayModel taskArrayModelError = new TaskArrayModel()
                             {
                                 FirstErrorCode = errorCode,
                                 IsSuccess = 0
                             };

                             onCompleted?.Invoke(taskArrayModelError);
                         }
                        );
                }
            }
            else
            {
                CommandDynamic.TaskArrayExecute(sn, taskArrayModel, onCompleted);
            }

            return null;
        }
    }

    /// <summary>
    /// 任务模型带指定类型
    /// </summary>
    public class TaskModelT<T> where T : class
    {
        /// <summary>
        /// 源
        /// \~chinese
        /// {yyy}1、（必须）源
        /// </summary>
        [Newtonsoft.Json.JsonProperty("source")]
        public Source Source { get; set; } = new Source(PlatFormType.Nova_PlatForm, PlatForm.ComputerTerminal);
        /// <summary>
        /// TaskArray starts as an empty list so callers can add items without a null check. Source
        /// is filled with fixed default values but has a setter, so it can be replaced.
        /// </summary>
        public TaskModelT()
        {
            this.TaskArray = new System.Collections.Generic.List<TaskItemT<T>>();
        }

        /// <summary>
        /// 任务数组
        /// </summary>
        [Newtonsoft.Json.JsonProperty("taskArray")]
        public System.Collections.Generic.List<TaskItemT<T>> TaskArray { get; set; }

        /// <summary>
        /// 只用于本地接收了判断发送是否成功
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public bool IsSuccess { get; set; }

        /// <summary>
        /// 第一个错误码
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int FirstErrorCode { get; set; }
    }

    /// <summary>
    /// 任务信息
    /// </summary>
    public class TaskItemT<T> where T : class
    {
        /// <summary>
        /// Action and State are single bytes and ErrorCode a 16-bit integer. Data has the type
        /// argument, which is limited to reference types, so an item without data holds null.
        /// </summary>
        public TaskItemT()
        {
        }

        /// <summary>
        /// 5.7.2 类型
        /// </summary>
        [Newtonsoft.Json.JsonProperty("type")]
        public string Type { get; set; }

        /// <summary>
        /// 5.7.3 操作状态码
        /// </summary>
        [Newtonsoft.Json.JsonProperty("action")]
        public System.Byte Action { get; set; }

        /// <summary>
        /// 5.7.4 状态
        /// </summary>
        [Newtonsoft.Json.JsonProperty("status")]
        public System.Byte State { get; set; }

        /// <summary>
        /// 错误码
        /// </summary>
        [Newtonsoft.Json.JsonProperty("errorCode")]
        public System.Int16 ErrorCode { get; set; }

        /// <summary>
        /// 任务数据
        /// </summary>
        [Newtonsoft.Json.JsonProperty("data")]
        public T Data { get; set; }
    }

    /// <summary>
    /// 任务模型
    /// </summary>
    public class TaskArrayModel
    {
        /// <summary>
        /// 源
        /// \~chinese
        /// {yyy}1、（必须）源
        /// </summary>
        [Newtonsoft.Json.JsonProperty("source")]
        public Source Source { get; } = new Source(PlatFormType.Nova_PlatForm, PlatForm.ComputerTerminal);
        /// <summary>
        /// TaskArray starts empty. Source has no setter, so every instance keeps the default source
        /// from construction. IsSuccess here is an int (1 or 0 as set above), while TaskModelT uses
        /// a bool.
        /// </summary>
        public TaskArrayModel()
        {
            this.TaskArray = new System.Collections.Generic.List<TaskItem>();
        }

        /// <summary>
        /// 任务数组
        /// </summary>
        [Newtonsoft.Json.JsonProperty("taskArray")]
        public System.Collections.Generic.List<TaskItem> TaskArray { get; set; }

        /// <summary>
        /// 只用于本地接收了判断发送是否成功
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int IsSuccess { get; set; }

        /// <summary>
        /// 第一个错误码
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int FirstErrorCode { get; set; }
    }

    /// <summary>
    /// The untyped form of TaskItemT: Data holds any JSON value under the "data" key.
    /// </summary>
    public class TaskItem
    {
        /// <summary>
        /// Data is dynamic, so the methods above can store a JObject or any deserialized object in
        /// it and pass it straight on as an HTTP body.
        /// </summary>
        public TaskItem()
        {
        }

        /// <summary>
        /// 5.7.2 类型
        /// </summary>
        [Newtonsoft.Json.JsonProperty("type")]
        public string Type { get; set; }

        /// <summary>
        /// 5.7.3 操作状态码
        /// </summary>
        [Newtonsoft.Json.JsonProperty("action")]
        public System.Byte Action { get; set; }

        /// <summary>
        /// 5.7.4 状态
        /// </summary>
        [Newtonsoft.Json.JsonProperty("status")]
        public System.Byte State { get; set; }

        /// <summary>
        /// 错误码
        /// </summary>
        [Newtonsoft.Json.JsonProperty("errorCode")]
        public System.Int16 ErrorCode { get; set; }

        /// <summary>
        /// 任务数据
        /// </summary>
        [Newtonsoft.Json.JsonProperty("data")]
        public dynamic Data { get; set; }
    }
}
