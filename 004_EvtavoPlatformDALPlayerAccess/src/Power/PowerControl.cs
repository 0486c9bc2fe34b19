/*
 * Writes and reads a device's power relay state and reads its power-control function model,
 * reporting the outcome only through callbacks. SetPowerControl and GetPowerControl choose a
 * transport by port: 16674 sends an HTTP request through the gateway, and any other value queues
 * an ObjectRequest on the main business session found by sn. GetFunctionPowerControl always uses
 * the session queue. Each outcome is wrapped in ResultInfo with sn and the caller's obj, and a
 * missing session is reported with error code 18 before the method returns null.
 */
using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Public.Net.Tcp;
using System;
using Evtavo.Platform.DAL.Player.Access.Session;

namespace Evtavo.Platform.DAL.Player.Access.Power
{
    public class PowerControl
    {
        /// <summary>
        /// Sends state to the device, and on success reports a ResultInfo whose t stays null. It
        /// returns the queued request on the session path, and null on the HTTP path or when there
        /// is no session.
        /// </summary>
        public IRequest SetPowerControl(string sn, PowerLocalModel state, Action<ResultInfo<object>> onSucess, Action<ResultInfo<object>> onError, object obj = null, string ip = "", int port = 0, string token = "")
        {
            // A single ResultInfo is shared by both callbacks and the no-session block, so an
            // error writes ErrorCode and Description onto this same instance before onError
            // receives it.
            ResultInfo<object> result = new ResultInfo<object>()
            {
                t = null,
                obj = obj,
                Sn = sn
            };

            // With the default port of 0 the session path is taken; ip and token are used only
            // when port is 16674.
            if (port == 16674)
            {
                Gateway.GatewayHttpRequest.HttpPostRequestAsync("/terminal/core/v1/relay/native/power/switch/old", ip, port, token, state,
                    (string o, int c) =>
                    {
                        // The response body o is ignored here, so success only means the gateway
                        // returned without error.
                        onSucess?.Invoke(result);
                    }, (object description, int errorCode) =>
                    {
                        result.ErrorCode = errorCode;
                        if (description != null)
                        {
                            result.Description = description.ToString();
                        }
                        onError?.Invoke(result);
                    });
            }
            else
            {
                // state is sent as the payload, whereas the two read requests in this class send
                // null.
                ObjectRequest<PowerLocalModel, object> request = new ObjectRequest<PowerLocalModel, object>(82, 4, 1, 0, state,
                (o, c) =>
                {
                    onSucess?.Invoke(result);
                },
                (ErrorResult description, int errorCode) =>
                {
                    result.ErrorCode = errorCode;
                    if (description != null)
                    {
                        result.Description = description.errorDiscription;
                    }
                    onError?.Invoke(result);
                });

                RequestQueue requestQueue = SessionGroupManager.Instance.MainBusinessSessionManager.GetRequestQueue(sn);
                if (requestQueue != null)
                {
                    requestQueue.Add(request);
                    return request;
                }

                // The no-session text and code 18 are set on the shared result before onError
                // runs.
                result.Description = "SetSwitchScreenSolution() no session.";
                result.ErrorCode = 18;
                onError?.Invoke(result);

                return null;
            }
            // Reached only after the HTTP branch starts its asynchronous request, so there is no
            // handle to return.
            return null;
        }

        /// <summary>
        /// Reads the current relay state and delivers it to callers as a PowerLocalModel.
        /// </summary>
        public IRequest GetPowerControl(string sn
, Action<ResultInfo<PowerLocalModel>> onSucess
, Action<ResultInfo<object>> onError, object obj = null, string ip = "", int port = 0, string token = "")
        {
            ResultInfo<object> errorResultInfo = null;
            if (port == 16674)
            {
                Gateway.GatewayHttpRequest.HttpGetRequestAsync("/terminal/core/v1/relay/native/power/status/old", ip, port, token,
                (string o, int c) =>
                {
                    // If the body deserializes to null, neither callback runs.
                    PowerLocalModel resultModel = JsonConvert.iJsonConvert.DeserializeObject<PowerLocalModel>(o);
                    if (resultModel != null)
                    {
                        ResultInfo<PowerLocalModel> result = new ResultInfo<PowerLocalModel>()
                        {
                            t = resultModel,
                            obj = obj,
                            Sn = sn
                        };
                        onSucess?.Invoke(result);
                    }
                }, (object description, int errorCode) =>
                {
                    errorResultInfo = new ResultInfo<object>()
                    {
                        t = null,
                        obj = obj,
                        Sn = sn
                    };
                    errorResultInfo.ErrorCode = errorCode;
                    if (description != null)
                    {
                        // HTTP errors arrive as plain objects, so ToString() supplies the
                        // description.
                        errorResultInfo.Description = description.ToString();
                    }
                    onError?.Invoke(errorResultInfo);

                });
            }
            else
            {
                // Same queue pattern as SetPowerControl, but with a null payload and a typed
                // PowerLocalModel response.
                ObjectRequest<object, PowerLocalModel> request = new ObjectRequest<object, PowerLocalModel>(82, 5, 1, 0, null,
                (o, c) =>
                {
                    PowerLocalModel model = o;
                    // Here too, a null model invokes neither callback.
                    if (model != null)
                    {
                        ResultInfo<PowerLocalModel> result = new ResultInfo<PowerLocalModel>()
                        {
                            t = model,
                            obj = obj,
                            Sn = sn
                        };
                        onSucess?.Invoke(result);
                    }
                },
                (ErrorResult description, int errorCode) =>
                {
                    // Assigns the outer errorResultInfo, which the no-session block below also
                    // reuses. Each path builds a new instance, so they don't share field values.
                    errorResultInfo = new ResultInfo<object>()
                    {
                        t = null,
                        obj = obj,
                        Sn = sn
                    };
                    errorResultInfo.ErrorCode = errorCode;
                    if (description != null)
                    {
                        errorResultInfo.Description = description.errorDiscription;
                    }
                    onError?.Invoke(errorResultInfo);
                });

                RequestQueue requestQueue = SessionGroupManager.Instance.MainBusinessSessionManager.GetRequestQueue(sn);
                if (requestQueue != null)
                {
                    requestQueue.Add(request);
                    return request;
                }

                // With no session, onError runs before the method returns null, so callers must
                // not wait for a later callback.
                errorResultInfo = new ResultInfo<object>()
                {
                    t = null,
                    obj = obj,
                    Sn = sn,
                    ErrorCode = 18,
                    Description = "GetSwitchScreenSolution() no session.",
                };
                onError?.Invoke(errorResultInfo);
                return null;
            }
            return null;
        }

        /// <summary>
        /// Fetches the function model through the session queue only. It takes no port, ip or
        /// token, so it never uses the gateway.
        /// </summary>
        public IRequest GetFunctionPowerControl(string sn
, Action<ResultInfo<FunctionModel>> onSucess
, Action<ResultInfo<object>> onError, object obj = null)
        {
            ResultInfo<object> errorResultInfo = null;
            // The request is built with 66, 5, 4, 0 and a null payload, and the response is typed
            // as FunctionModel.
            ObjectRequest<object, FunctionModel> request = new ObjectRequest<object, FunctionModel>(66, 5, 4, 0, null,
            (o, c) =>
            {
                FunctionModel model = o;
                // A null model invokes neither callback, the same rule as in GetPowerControl.
                if (model != null)
                {
                    ResultInfo<FunctionModel> result = new ResultInfo<FunctionModel>()
                    {
                        t = model,
                        obj = obj,
                        Sn = sn
                    };
                    onSucess?.Invoke(result);
                }
            },
            (ErrorResult description, int errorCode) =>
            {
                errorResultInfo = new ResultInfo<object>()
                {
                    t = null,
                    obj = obj,
                    Sn = sn
                };
                errorResultInfo.ErrorCode = errorCode;
                if (description != null)
                {
                    errorResultInfo.Description = description.errorDiscription;
                }
                onError?.Invoke(errorResultInfo);
            });

            // A missing queue for sn skips sending and falls through to the code-18 error below.
            RequestQueue requestQueue = SessionGroupManager.Instance.MainBusinessSessionManager.GetRequestQueue(sn);
            if (requestQueue != null)
            {
                requestQueue.Add(request);
                return request;
            }

            errorResultInfo = new ResultInfo<object>()
            {
                t = null,
                obj = obj,
                Sn = sn,
                ErrorCode = 18,
                Description = "GetSwitchScreenSolution() no session.",
            };
            onError?.Invoke(errorResultInfo);
            return null;
        }
    }
}
