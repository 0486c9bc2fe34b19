/*
 * Sends a device function test: TestFunction wraps the Configs in a request and queues it on the
 * main business session for the given serial number. It reports back through callbacks, which all
 * receive one shared ResultInfo carrying the caller's obj and sn.
 */
using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Platform.DAL.Player.Access.Session;
using Evtavo.Public.Net.Tcp;

namespace Evtavo.Platform.DAL.Player.Access.Tester
{
    public class Tester
    {
        public IRequest TestFunction(string sn, Configs configs, System.Action<ResultInfo<object>> onSucess,
            System.Action<ResultInfo<object>> onError, object obj = null)
        {
            // On every path t stays null; only ErrorCode and Description change, and only on
            // failure.
            ResultInfo<object> result = new ResultInfo<object>()
            {
                t = null,
                obj = obj,
                Sn = sn
            };

            var req = new ObjectRequest<Configs, object>(49, 4, 0, 0, configs, (o, c) =>
                {
                    onSucess?.Invoke(result);
                }, (description, errorCode) =>
                {
                    result.ErrorCode = errorCode;
                    // A null description leaves Description unset, while ErrorCode is still
                    // copied.
                    if (description != null)
                    {
                        result.Description = description.errorDiscription;
                    }
                    onError?.Invoke(result);
                }
            );
            var queue = SessionGroupManager.Instance.MainBusinessSessionManager.GetRequestQueue(sn);
            if (queue != null)
            {
                queue.Add(req);
                return req;
            }
            else
            {
                // With no session queue, onError runs synchronously before this returns null, so
                // callers must check the return value and may see the callback first.
                result.ErrorCode = 18;
                result.Description = "TestFunction() no session.";
                onError?.Invoke(result);
                return null;
            }
        }
    }
}
