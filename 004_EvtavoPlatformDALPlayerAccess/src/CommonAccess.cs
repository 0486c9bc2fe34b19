/*
 * Sends a batch of transactions to devices and reports every outcome, one transaction at a time,
 * through a single callback. SendMessage records the batch key. StringRequestAction then parses
 * the screen's ip, port and token. For each transaction it either hands the transaction to
 * TaskArray.CommandHttp.SendCommonPack_GetPower when the port is 16674, or wraps it in a
 * StringRequest queued on the device's main business session. Each reply, success or failure, is
 * rebuilt as a TProtocols holding just that transaction plus the batch key, and a device with no
 * session is answered at once with ERROR_NO_SESSION.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Platform.DAL.Player.Access.Session;
using Evtavo.Platform.Gateway;
using Evtavo.Platform.Hub;
using Evtavo.Public.Net.Tcp;

namespace Evtavo.Platform.DAL.Player.Access
{
    using JsonConvert = Newtonsoft.Json.JsonConvert;
    public class CommonAccess : IHubDao
    {
        public string Action { get; set; } = "1";
        /// <summary>
        /// Written by SendMessage and read once at the start of StringRequestAction; a direct call
        /// to StringRequestAction uses the key from the latest SendMessage, or null if there was
        /// none.
        /// </summary>
        private string _key { get; set; }

        public void SendMessage(TProtocols tProtocol, string modelDate, System.Action<TProtocols> callBack)
        {
            // The key is kept on the instance and captured per request when it is sent, so
            // replies carry the key of the request they belong to.
            _key = tProtocol.Key;
            StringRequestAction(tProtocol,modelDate, callBack);
        }

        public IRequest StringRequestAction(TProtocols tProtocolList,string modelDate, System.Action<TProtocols> callBack)
        {
            // One ScreenData is parsed per call, so every transaction in the batch takes the same
            // route and the same target address.
            var screenData = JsonConvert.DeserializeObject<ScreenData>(modelDate); 
            var key = _key;
            IRequest firstRequest = null;
            foreach (var tProtocol in tProtocolList.TransactionList)
            {
                var jsonData = JsonConvert.DeserializeObject<JsonData>(tProtocol.JsonData);
                // Example: port 16674 sends all transactions through the HTTP helper; any other
                // value, including 0 when the JSON has no port, uses the session queues.
                if (screenData.port == 16674)
                {
                    TaskArray.CommandHttp.SendCommonPack_GetPower(tProtocol.Sn, tProtocol.JsonData,
                        t =>
                        {
                            // Replies copy What, Type, Action and Sn from the source transaction
                            // so the caller can match them; three transactions yield three
                            // separate callbacks, not one combined reply.
                            var tProtocol1 = new TProtocol()
                            {
                                What = tProtocol.What,
                                Type = tProtocol.Type,
                                Action = tProtocol.Action,
                                IsSuccess = 1,
                                JsonData = t,
                                Sn = tProtocol.Sn
                            };
                            callBack?.Invoke(new TProtocols() { Key = key, TransactionList = new List<TProtocol>() { tProtocol1 } });
                        },
                        (t, c) =>
                        {
                            // Failure mirrors success but sets IsSuccess to 0 and carries the
                            // error code c; the success path leaves ErrorCode unset.
                            var tProtocol1 = new TProtocol()
                            {
                                What = tProtocol.What,
                                Type = tProtocol.Type,
                                Action = tProtocol.Action,
                                IsSuccess = 0,
                                JsonData = t,
                                Sn = tProtocol.Sn,
                                ErrorCode = c,
                            };
                            callBack?.Invoke(new TProtocols() { Key = key, TransactionList = new List<TProtocol>() { tProtocol1 } });
                        }, "", screenData.ip, screenData.port, screenData.token,null);
                }
                else
                {
                    // The success handler ignores its code argument; only the reply text t is
                    // forwarded.
                    var stringSyncRequest = new StringRequest((short) tProtocol.What, tProtocol.Action, tProtocol.Type,
                        0, tProtocol.JsonData,
                        (t, c) =>
                        {
                            var tProtocol1 = new TProtocol()
                            {
                                What = tProtocol.What,
                                Type = tProtocol.Type,
                                Action = tProtocol.Action,
                                IsSuccess = 1,
                                JsonData = t,
                                Sn = tProtocol.Sn
                            };
                            callBack?.Invoke(new TProtocols() { Key = key, TransactionList = new List<TProtocol>() { tProtocol1 } });
                        },
                        (t, c) =>
                        {
                            var tProtocol1 = new TProtocol()
                            {
                                What = tProtocol.What,
                                Type = tProtocol.Type,
                                Action = tProtocol.Action,
                                IsSuccess = 0,
                                JsonData = t,
                                Sn = tProtocol.Sn,
                                ErrorCode = c,
                            };
                            callBack?.Invoke(new TProtocols() { Key = key, TransactionList = new List<TProtocol>() { tProtocol1 } });
                        });
                    // The queue is looked up per transaction by its own Sn, so one batch can
                    // address several devices.
                    var queue = SessionGroupManager.Instance.MainBusinessSessionManager.GetRequestQueue(tProtocol.Sn);
                    if (null != queue)
                    {
                        queue.Add(stringSyncRequest);
                        // Every transaction that finds a session is queued; the first queued request
                        // is returned after the loop, and on the gateway path nothing is returned.
                        if (null == firstRequest)
                            firstRequest = stringSyncRequest;
                    }
                    else
                    {
                        // No session: the callback fires synchronously, before StringRequestAction
                        // returns, with null JsonData, and the loop moves on to the next
                        // transaction.
                        var tProtocol1 = new TProtocol()
                        {
                            What = tProtocol.What,
                            Type = tProtocol.Type,
                            Action = tProtocol.Action,
                            IsSuccess = 0,
                            JsonData = null,
                            Sn = tProtocol.Sn,
                            ErrorCode = SysDefine.ERROR_NO_SESSION
                        };
                        callBack?.Invoke(new TProtocols() { Key = key, TransactionList = new List<TProtocol>() { tProtocol1 } });
                    }
                }

            }

            // Null when TransactionList is empty, when the port sends everything through the HTTP
            // helper, or when no device had a session.
            return firstRequest;
        }
    }
}
