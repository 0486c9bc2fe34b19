/*
 * Builds time, zone and reboot requests for one screen, implementing ISysset. Each TCP method
 * wraps its payload in an ObjectRequest with a PID, request type and sub-type. It then finds the
 * request queue of the screen's main business session by serial and adds the request, returning
 * it; if no queue exists, it reports RequestNoSession and returns null. Every error callback
 * passes on the description text, or null when there is none, along with the code. The gateway
 * overloads at the end take ip, port and token and go through TerminalRequest.Send. SetZone and
 * CalibrateTime fall back to their queued TCP forms for any port other than the gateway constant.
 */
using System;
using System.Text.RegularExpressions;
using Evtavo.Platform.DAL.Player.Access.Model;
using Evtavo.Platform.DAL.Player.Access.Session;
using Evtavo.Public.Net.Tcp;

namespace Evtavo.Platform.DAL.Player.Access.Sysset
{
    public class Sysset: ISysset
    {
        /// <summary>
        /// Sub-type values sent with the Jump execute request: RebootSwipeUserData passes 3 and
        /// Reboot passes 1.
        /// </summary>
        private const int TYPE_REBOOT_WIPE_USERDATA = 3; 
        private const int TYPE_REBOOT = 1;
        /// <summary>
        /// Payload for the TCP time calls. The gateway overloads use the separate
        /// Access.Sysset.TimeAndZone type instead.
        /// </summary>
        private class TimeAndZone
        {
            public long utcTimeMillis;
            public string zone;
        }
        
        /// <summary>
        /// Payload for RebootSwipeUserData, carrying only the caller's reason.
        /// </summary>
        private class UserData
        {
            public string reason;
        }
        
        /// <summary>
        /// Wraps a cron string array for RebootData; Reboot passes null, so no request built here
        /// carries conditions.
        /// </summary>
        private class Condition
        {
            public string[] cron;
            public Condition(string[] cron)
            {
                this.cron = cron;
            }
        }
        
        /// <summary>
        /// Reboot payload; type defaults to "REBOOT" and nothing in this class changes it.
        /// </summary>
        private class RebootData
        {
            public TaskSource source;
            public string action;
            public string reason;
            public Condition conditions;
            public string type = "REBOOT";
            public RebootData(TaskSource source, string action, string reason, Condition conditions)
            {
                this.source = source;
                this.action = action;
                this.reason = reason;
                this.conditions = conditions;
            }
        }
        /// <summary>
        /// Sends the current UTC time in milliseconds with zone left null; the success callback
        /// ignores the response body.
        /// </summary>
        public IRequest CalibrateTime(string sn, Action onSuccess, Action<string, int> onError)
        {
            TimeAndZone param = new TimeAndZone();
            // The timestamp is taken when the request is built, not when the queue sends it.
            param.utcTimeMillis = GetTotalTolMilliseconds();

            var request = new ObjectRequest<TimeAndZone, object>(RequestPID.SYSSET, RequestType.Set, 0, 0, param, (o, c) =>
            {
                if (null != onSuccess)
                    onSuccess();
            }, (description, errorCode) =>
            {
                if (null != onError)
                {
                    // The server description may be missing, in which case onError gets null text
                    // with the error code.
                    if (description != null)
                    {
                        onError(description.errorDiscription, errorCode);
                    }
                    else
                    {
                        onError(null, errorCode);
                    }
                }
            });
		        
            // The lookup by serial returns null when the screen has no main business session; then
            // nothing is queued and only onError learns of it.
            RequestQueue queue = SessionGroupManager.Instance.MainBusinessSessionManager.GetRequestQueue(sn);
            if (queue != null)
            {
                // The request is returned right after queuing; its outcome arrives later through
                // the callbacks.
                queue.Add(request);
                
                return request;
            }
            else
            {
                if (null != onError)
                    onError("CalibrateTime() no session.", (int)ErrorType.RequestNoSession);
            }
            
            return null;
        }

        /// <summary>
        /// Uses the same SYSSET Set request as CalibrateTime but also fills zone from the local
        /// time zone through the private GetZone().
        /// </summary>
        public IRequest CalibrateTimeAndZone(string sn, Action onSuccess, Action<string, int> onError)
        {
            TimeAndZone param = new TimeAndZone();
            param.utcTimeMillis = GetTotalTolMilliseconds();
            // May be an empty string when the local display name has no parenthesised part.
            param.zone = GetZone();

            var request = new ObjectRequest<TimeAndZone, object>(RequestPID.SYSSET, RequestType.Set, 0, 0, param, (o, c) =>
            {
                if (null != onSuccess)
                    onSuccess();
            }, (description, errorCode) =>
            {
                if (null != onError)
                {
                    if (description != null)
                    {
                        onError(description.errorDiscription, errorCode);
                    }
                    else
                    {
                        onError(null, errorCode);
                    }
                }
            });
		        
            RequestQueue queue = SessionGroupManager.Instance.MainBusinessSessionManager.GetRequestQueue(sn);
            if (queue != null)
            {
                queue.Add(request);
                
                return request;
            }
            else
            {
                if (null != onError)
                    onError("CalibrateTimeAndZone() no session.", (int)ErrorType.RequestNoSession);
            }
            
            return null;
        }

        /// <summary>
        /// Sends the given zone id with utcTimeMillis forced to 0, using the same SYSSET Set
        /// request as the calibrate calls; only the payload tells them apart.
        /// </summary>
        public IRequest SetZone(string sn, string zoneId, Action onSuccess, Action<string, int> onError)
        {
            TimeAndZone param = new TimeAndZone();
            param.zone = zoneId;
            param.utcTimeMillis = 0;

            var request = new ObjectRequest<TimeAndZone, object>(RequestPID.SYSSET, RequestType.Set, 0, 0, param, (o, c) =>
            {
                if (null != onSuccess)
                    onSuccess();
            }, (description, errorCode) =>
            {
                if (null != onError)
                {
                    if (description != null)
                    {
                        onError(description.errorDiscription, errorCode);
                    }
                    else
                    {
                        onError(null, errorCode);
                    }
                }
            });
		        
            RequestQueue queue = SessionGroupManager.Instance.MainBusinessSessionManager.GetRequestQueue(sn);
            if (queue != null)
            {
                queue.Add(request);
                
                return request;
            }
            else
            {
                if (null != onError)
                    onError("SetZone() no session.", (int)ErrorType.RequestNoSession);
            }
            
            return null;
        }

        /// <summary>
        /// A Get request with no payload. On success only the zone string of the returned
        /// TimeAndZone is passed on and the time is dropped.
        /// </summary>
        public IRequest GetZone(string sn, Action<string> onSuccess, Action<string, int> onError)
        {
            var request = new ObjectRequest<object, TimeAndZone>(RequestPID.SYSSET, RequestType.Get, 0, 0, null, (o, c) =>
            {
                if (null != onSuccess)
                    onSuccess(o.zone);
            }, (description, errorCode) =>
            {
                if (null != onError)
                {
                    if (description != null)
                    {
                        onError(description.errorDiscription, errorCode);
                    }
                    else
                    {
                        onError(null, errorCode);
                    }
                }
            });
		        
            RequestQueue queue = SessionGroupManager.Instance.MainBusinessSessionManager.GetRequestQueue(sn);
            if (queue != null)
            {
                queue.Add(request);
                
                return request;
            }
            else
            {
                if (null != onError)
                    onError("GetZone() no session.", (int)ErrorType.RequestNoSession);
            }
            
            return null;
        }

        /// <summary>
        /// Returns the text inside the first pair of parentheses of the local time zone display
        /// name, e.g. "(UTC+01:00) Amsterdam, Berlin" gives "UTC+01:00"; with no parentheses the
        /// failed match yields an empty string.
        /// </summary>
        private string GetZone()
        {
            string sZone = TimeZoneInfo.Local.DisplayName;
            Regex reg = new Regex("(?is)(?<=\\()[^\\)]+(?=\\))");
            Match mc = reg.Match(sZone);
            string strZone = mc.Value;
            return strZone;
        }
        
        /// <summary>
        /// Milliseconds since the Unix epoch, found by subtracting the epoch's ticks from UtcNow
        /// ticks; the long cast truncates the fraction, so 1.9 ms becomes 1.
        /// </summary>
        private  long GetTotalTolMilliseconds()
        {
            TimeSpan ts = new TimeSpan(DateTime.UtcNow.Ticks - new DateTime(1970, 1, 1).Ticks);
            
            return (long) ts.TotalMilliseconds;
        }
        
        /// <summary>
        /// Builds a Jump Execute request with TYPE_REBOOT, the "IMMEDIATELY" action, a fixed reason
        /// string and no conditions; the source has type 0 and platform 1.
        /// </summary>
        public IRequest Reboot(string sn, Action onSuccess, Action<string, int> onError)
        {
            TaskSource source = new TaskSource();
            source.type = 0;
            source.platform = 1;
            RebootData param = new RebootData(source, "IMMEDIATELY", "just to Test", null);

            var request = new ObjectRequest<RebootData, object>(RequestPID.Jump, RequestType.Execute, TYPE_REBOOT, 0, param, (o, c) =>
            {
                if (null != onSuccess)
                    onSuccess();
            }, (description, errorCode) =>
            {
                if (null != onError)
                {
                    if (description != null)
                    {
                        onError(description.errorDiscription, errorCode);
                    }
                    else
                    {
                        onError(null, errorCode);
                    }
                }
            });
		        
            RequestQueue queue = SessionGroupManager.Instance.MainBusinessSessionManager.GetRequestQueue(sn);
            if (queue != null)
            {
                queue.Add(request);
                
                return request;
            }
            else
            {
                if (null != onError)
                    onError("Reboot() no session.", (int)ErrorType.RequestNoSession);
            }
            
            return null;
        }

        /// <summary>
        /// Follows the same Jump Execute path as Reboot but with sub-type TYPE_REBOOT_WIPE_USERDATA
        /// and only the caller's reason as payload.
        /// </summary>
        public IRequest RebootSwipeUserData(string sn, string reason, Action onSuccess, Action<string, int> onError)
        {
            UserData param = new UserData();
            param.reason = reason;

            var request = new ObjectRequest<UserData, object>(RequestPID.Jump, RequestType.Execute, TYPE_REBOOT_WIPE_USERDATA, 0, param, (o, c) =>
            {
                if (null != onSuccess)
                    onSuccess();
            }, (description, errorCode) =>
            {
                if (null != onError)
                {
                    if (description != null)
                    {
                        onError(description.errorDiscription, errorCode);
                    }
                    else
                    {
                        onError(null, errorCode);
                    }
                }
            });
		        
            RequestQueue queue = SessionGroupManager.Instance.MainBusinessSessionManager.GetRequestQueue(sn);
            if (queue != null)
            {
                queue.Add(request);
                
                return request;
            }
            else
            {
                if (null != onError)
                    onError("RebootSwipeUserData() no session.", (int)ErrorType.RequestNoSession);
            }
            
            return null;
        }

        /// <summary>
        /// 读终端时间与时区（整个 TimeAndZone）：网关（16674）GET /terminal/core/v1/time，其他端口 TCP 16/5/0。
        /// </summary>
        public IRequest GetZone(string sn, string ip, int port, string token, Action<Access.Sysset.TimeAndZone> onSuccess, Action<string, int> onError)
        {
            // Unlike the TCP GetZone, this passes the whole returned object from r.t to onSuccess.
            // Errors pass Description and ErrorCode from the error object.
            return Common.TerminalRequest.Send<object, Access.Sysset.TimeAndZone>(sn, RequestPID.SYSSET, RequestType.Get, 0, "GET", Gateway.Url.GetZone, null,
                r => onSuccess?.Invoke(r.t), e => onError?.Invoke(e.Description, e.ErrorCode), null, ip, port, token);
        }

        /// <summary>
        /// 设置时区：网关（16674）PUT /terminal/core/v1/time（只带 timeZone），其他端口走上面的 TCP 形式。
        /// </summary>
        public IRequest SetZone(string sn, string zoneId, string ip, int port, string token, Action onSuccess, Action<string, int> onError)
        {
            // Any other port falls back to the queued TCP SetZone above, ignoring ip and token.
            if (port != Gateway.GatewayHttpRequest.SGPT_PORT_16674)
                return SetZone(sn, zoneId, onSuccess, onError);
            // The gateway success callback ignores the response body.
            return Common.TerminalRequest.Send<Access.Sysset.TimeAndZone, object>(sn, RequestPID.SYSSET, RequestType.Set, 0, "PUT", Gateway.Url.SetZone, new Access.Sysset.TimeAndZone() { TimeZone = zoneId },
                r => onSuccess?.Invoke(), e => onError?.Invoke(e.Description, e.ErrorCode), null, ip, port, token);
        }

        /// <summary>
        /// 校准时间：网关（16674）PUT /terminal/core/v1/time（只带本机 UTC 毫秒），其他端口走上面的 TCP 形式。
        /// </summary>
        public IRequest CalibrateTime(string sn, string ip, int port, string token, Action onSuccess, Action<string, int> onError)
        {
            // Uses the same fallback rule as SetZone: other ports use the queued TCP
            // CalibrateTime, which needs an open main business session for sn.
            if (port != Gateway.GatewayHttpRequest.SGPT_PORT_16674)
                return CalibrateTime(sn, onSuccess, onError);
            // The gateway body carries only the UTC milliseconds, taken when this call runs.
            return Common.TerminalRequest.Send<Access.Sysset.TimeAndZone, object>(sn, RequestPID.SYSSET, RequestType.Set, 0, "PUT", Gateway.Url.CalibrateTime, new Access.Sysset.TimeAndZone() { UtcTimeMillis = GetTotalTolMilliseconds() },
                r => onSuccess?.Invoke(), e => onError?.Invoke(e.Description, e.ErrorCode), null, ip, port, token);
        }
    }
}
