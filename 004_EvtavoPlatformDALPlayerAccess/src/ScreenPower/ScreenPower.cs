/*
 * Sets or reads the manual power state, the timed power schedule and the power mode of a device
 * identified by sn. Each method wraps its payload in an ObjectRequest with fixed numeric codes and
 * two callbacks. It then looks up the request queue for sn in the shared main business session
 * manager and enqueues the request, returning it to the caller. When no queue exists, onError runs
 * at once with error code 18 and the method returns null. The overloads that take ip, port and
 * token send through a gateway URL when port equals the gateway constant, and otherwise fall back
 * to the queue path.
 */
using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Platform.DAL.Player.Access.Session;
using Evtavo.Public.Net.Tcp;
using System;
using System.Runtime.Serialization;

namespace Evtavo.Platform.DAL.Player.Access.ScreenPower
{
    /// <summary>
    /// Holds no fields: every call builds its own result holders and request, so the only shared
    /// state is the session manager singleton.
    /// </summary>
    public class ScreenPower : IScreenPower
    {
        /// <summary>
        /// 设置定时开关屏
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="state"></param>
        /// <param name="onSucess"></param>
        /// <param name="onError"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        public IRequest SetTimingScreenState(string sn, TimingScreenState state, Action<ResultInfo<object>> onSucess, Action<ResultInfo<object>> onError, object obj = null)
        {
            // Built before the request so that both callbacks and the no-session branch report the
            // same object with the caller's sn and obj. Only the error paths fill ErrorCode and
            // Description.
            ResultInfo<object> result = new ResultInfo<object>() { t = null, obj = obj, Sn = sn };

            // The numeric arguments pick the command. Set methods here pass 4 as the second code
            // and the matching get methods pass 5. The third code is 2 for timing, 1 for manual
            // and 3 for mode.
            ObjectRequest<TimingScreenState, object> request = new ObjectRequest<TimingScreenState, object>(31, 4, 2, 0, state,
                (o, c) =>
                {
                    onSucess?.Invoke(result);
                },
            (description, errorCode) =>
            {
                result.ErrorCode = errorCode;
                // description may be null; then only the code is reported and Description stays
                // unset.
                if (description != null)
                {
                    result.Description = description.errorDiscription;
                }
                onError?.Invoke(result);
            });
            // Looks up the queue for sn; null means no session is open for it.
            RequestQueue queue = SessionGroupManager.Instance.MainBusinessSessionManager.GetRequestQueue(sn);
            if (queue != null)
            {
                queue.Add(request);
                return request;
            }
            else
            {
                // Without a session the request is never queued: onError fires synchronously with
                // code 18, and the caller receives null instead of a request handle.
                result.Description = "SetSwitchScreenSolution() no session.";
                result.ErrorCode = 18;
                onError?.Invoke(result);
                return null;
            }
        }

        /// <summary>
        /// 获取定时开关屏
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="onSucess"></param>
        /// <param name="onError"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        public IRequest GetTimingScreenState(string sn, Action<ResultInfo<TimingScreenState>> onSucess, Action<ResultInfo<object>> onError, object obj = null)
        {
            // Unlike in the set methods, the error result is built only when an error happens, so
            // each failure gets a fresh object.
            ResultInfo<object> error = null;
            ObjectRequest<object, TimingScreenState> request = new ObjectRequest<object, TimingScreenState>(31, 5, 2, 0, null,
                (o, c) =>
                {
                    // The reply is cast to the expected type; if the cast fails, neither onSucess
                    // nor onError runs for this request.
                    TimingScreenState state = o as TimingScreenState;
                    if (state != null)
                    {
                        // The success result carries the typed reply in t, with the caller's obj
                        // passed back unchanged.
                        ResultInfo<TimingScreenState> result = new ResultInfo<TimingScreenState>() { t = state, obj = obj, Sn = sn };
                        onSucess?.Invoke(result);
                    }
                },
            (description, errorCode) =>
            {
                error = new ResultInfo<object>() { t = null, obj = obj, Sn = sn, ErrorCode = errorCode };
                if (description != null)
                {
                    error.Description = description.errorDiscription;
                }
                onError?.Invoke(error);
            }
            );
            RequestQueue queue = SessionGroupManager.Instance.MainBusinessSessionManager.GetRequestQueue(sn);
            if (queue != null)
            {
                queue.Add(request);
                return request;
            }
            else
            {
                // Uses the same code 18 as the other methods, so callers can detect a missing
                // session without parsing Description.
                error = new ResultInfo<object>() { t = null, obj = obj, Sn = sn, ErrorCode = 18, Description = "GetSwitchScreenSolution() no session." };
                onError?.Invoke(error);
                return null;
            }
        }

        /// <summary>
        /// 设置手动开关屏
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="state"></param>
        /// <param name="onSucess"></param>
        /// <param name="onError"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        public IRequest SetManualScreenState(string sn, ScreenState state, Action<ResultInfo<object>> onSucess, Action<ResultInfo<object>> onError, object obj = null)
        {
            ResultInfo<object> result = new ResultInfo<object>() { t = null, obj = obj, Sn = sn };

            // The enum is sent as its name: for example ScreenState.CLOSE becomes the string CLOSE
            // in the state field.
            StateData switchState = new StateData(state.ToString());
            // 0x04 equals the 4 used by SetTimingScreenState; only the third code, 1 here versus 2
            // there, separates manual power from timed power.
            ObjectRequest<StateData, object> request = new ObjectRequest<StateData, object>(31, 0x04, 1, 0, switchState,
                (o, c) =>
                {
                    onSucess?.Invoke(result);
                },
            (description, errorCode) =>
            {
                result.ErrorCode = errorCode;
                if (description != null)
                {
                    result.Description = description.errorDiscription;
                }
                onError?.Invoke(result);
            });
            RequestQueue queue = SessionGroupManager.Instance.MainBusinessSessionManager.GetRequestQueue(sn);
            if (queue != null)
            {
                queue.Add(request);
                return request;
            }
            else
            {
                result.ErrorCode = 18;
                result.Description = "SetSwitchScreenState() no session.";
                onError?.Invoke(result);
                return null;
            }
        }
        /// <summary>
        /// Reports the manual power state as text, not as ScreenState.
        /// </summary>
        public IRequest GetManualScreenState(string sn, Action<ResultInfo<string>> onSucess, Action<ResultInfo<object>> onError, object obj = null)
        {
            ResultInfo<object> error = null;
            ObjectRequest<object, StateData> request = new ObjectRequest<object, StateData>(31, 0x05,
                1, 0, null,
                (o, e) =>
                {
                    StateData state = o as StateData;
                    if (state != null)
                    {
                        // State is already a string, so the reply goes up as text and is not
                        // converted back to ScreenState.
                        ResultInfo<string> result = new ResultInfo<string>() { t = state.State.ToString(), obj = obj, Sn = sn };
                        onSucess?.Invoke(result);
                    }
                },
            (description, errorCode) =>
            {
                error = new ResultInfo<object>() { t = null, obj = obj, Sn = sn, ErrorCode = errorCode };
                if (description != null)
                {
                    error.Description = description.errorDiscription;
                }
                onError?.Invoke(error);
            }
            );
            RequestQueue queue = SessionGroupManager.Instance.MainBusinessSessionManager.GetRequestQueue(sn);
            if (queue != null)
            {
                queue.Add(request);
                return request;
            }
            else
            {
                error = new ResultInfo<object>() { t = null, obj = obj, Sn = sn, ErrorCode = 18, Description = "GetSwitchScreenSolution() no session." };
                onError?.Invoke(error);
                return null;
            }
        }
        /// <summary>
        /// 设置模式
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="model"></param>
        /// <param name="onSucess"></param>
        /// <param name="onError"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        public IRequest SetModel(string sn, ScreenModels model, Action<ResultInfo<object>> onSucess, Action<ResultInfo<object>> onError, object obj = null)
        {
            ResultInfo<object> result = new ResultInfo<object>() { t = null, obj = obj, Sn = sn };

            // The whole ScreenModels object, including its type tag and source, is the payload.
            ObjectRequest<ScreenModels, object> request = new ObjectRequest<ScreenModels, object>(31, 4, 3, 0, model,
                (o, c) =>
                {
                    onSucess?.Invoke(result);
                },
            (description, errorCode) =>
            {
                result.ErrorCode = errorCode;
                if (description != null)
                {
                    result.Description = description.errorDiscription;
                }
                onError?.Invoke(result);
            });
            RequestQueue queue = SessionGroupManager.Instance.MainBusinessSessionManager.GetRequestQueue(sn);
            if (queue != null)
            {
                queue.Add(request);
                return request;
            }
            else
            {
                result.ErrorCode = 18;
                result.Description = "SetModel() no session.";
                onError?.Invoke(result);
                return null;
            }
        }

        /// <summary>
        /// 获取模式
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="onSucess"></param>
        /// <param name="onError"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        public IRequest GetModel(string sn, Action<ResultInfo<ScreenModels>> onSucess, Action<ResultInfo<object>> onError, object obj = null)
        {
            ResultInfo<object> error = null;
            // Mirrors GetTimingScreenState, but with third code 3 and a ScreenModels reply.
            ObjectRequest<object, ScreenModels> request = new ObjectRequest<object, ScreenModels>(31, 5, 3, 0, null,
                (o, c) =>
                {
                    ScreenModels model = o as ScreenModels;
                    if (model != null)
                    {
                        ResultInfo<ScreenModels> result = new ResultInfo<ScreenModels>() { t = model, obj = obj, Sn = sn };
                        onSucess?.Invoke(result);
                    }
                },
            (description, errorCode) =>
            {
                error = new ResultInfo<object>() { t = null, obj = obj, Sn = sn, ErrorCode = errorCode };
                if (description != null)
                {
                    error.Description = description.errorDiscription;
                }
                onError?.Invoke(error);
            }
            );
            RequestQueue queue = SessionGroupManager.Instance.MainBusinessSessionManager.GetRequestQueue(sn);
            if (queue != null)
            {
                queue.Add(request);
                return request;
            }
            else
            {
                error = new ResultInfo<object>() { t = null, obj = obj, Sn = sn, ErrorCode = 18, Description = "GetModel() no session." };
                onError?.Invoke(error);
                return null;
            }
        }

        /// <summary>
        /// 手动开关屏：网关（16674）PUT 电源状态，其他端口 TCP 31/4/1
        /// </summary>
        public IRequest SetManualScreenState(string sn, ScreenState state, Action<ResultInfo<object>> onSucess, Action<ResultInfo<object>> onError, string ip, int port, string token, object obj = null)
        {
            // Only the gateway port takes the HTTP route; any other port ignores ip and token and
            // uses the queue-based overload.
            if (port != Gateway.GatewayHttpRequest.SGPT_PORT_16674)
                return SetManualScreenState(sn, state, onSucess, onError, obj);
            // Passes the same numeric codes as the queue path, together with PUT, the gateway URL
            // and the same enum-name payload.
            return TerminalRequest.Send<StateData, object>(sn, 31, 4, 1, "PUT", Gateway.Url.nvSetScreenPowerState, new StateData(state.ToString()), onSucess, onError, obj, ip, port, token);
        }

        /// <summary>
        /// Read counterpart of the gateway overload; other ports fall back to the queue-based
        /// GetManualScreenState.
        /// </summary>
        public IRequest GetManualScreenState(string sn, Action<ResultInfo<string>> onSucess, Action<ResultInfo<object>> onError, string ip, int port, string token, object obj = null)
        {
            if (port != Gateway.GatewayHttpRequest.SGPT_PORT_16674)
                return GetManualScreenState(sn, onSucess, onError, obj);
            // The success lambda turns the StateData reply into a string result. If the reply has
            // no object, t is null and the callback still runs.
            return TerminalRequest.Send<object, StateData>(sn, 31, 5, 1, "GET", Gateway.Url.nvGetScreenPowerState, null,
                r => onSucess?.Invoke(new ResultInfo<string>() { t = r.t?.State, obj = obj, Sn = sn }), onError, obj, ip, port, token);
        }
        /// <summary>
        /// Wire shape for manual power commands, one state string under the key state, shared by
        /// the queue and gateway paths.
        /// </summary>
        [DataContract]
        class StateData
        {
            [DataMember(Name = "state")]
            public string State
            {
                get;
                set;
            }
            /// <summary>
            /// The only constructor declared here, so code in this class always supplies a state
            /// value.
            /// </summary>
            public StateData(string state)
            {
                this.State = state;
            }
        }
    }
}
