/*
 * Writes and reads a device's sender-only flag through the SessionGroupManager LCT session. Both
 * methods build an ObjectRequest under ClassID.Ftp with the same third code, 8, and differ in the
 * second code: 4 for the set and 5 for the get. The set sends a SenderModeInfo and expects an
 * untyped reply; the get passes a null payload and expects a SenderModeInfo back. When the sn has
 * no LCT queue, onError runs synchronously with RequestError.Session and the text "no session
 * found", and null is returned.
 */
using System;
using System.Runtime.Serialization;
using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Platform.DAL.Player.Access.Session;
using Evtavo.Public.Net.Tcp;

namespace Evtavo.Platform.DAL.Player.Access.SyveTra.SenderMode
{
    public class SenderMode : ISenderMode
    {
        /// <summary>
        /// onSucess receives the untyped reply o in t together with the code c in ErrorCode.
        /// </summary>
        public IRequest SetSenderMode(string sn, SenderModeInfo info, Action<ResultInfo<object>> onSucess,
            Action<ResultInfo<object>> onError,object obj = null)
        {
            ResultInfo<object> error = null;
            var req = new ObjectRequest<SenderModeInfo, object>((byte)ClassID.Ftp, 4,
                8, (byte)CacheType.Send, info,     (o, c) =>
                {
                    var returnInfo = new ResultInfo<object>
                    {
                        t = o,
                        ErrorCode = c,
                        obj = obj,
                        Sn = sn
                    };
                    onSucess?.Invoke(returnInfo);
                },
                (description, e) =>
                {
                    error = new ResultInfo<object>()
                    {
                        t = null,
                        obj = obj,
                        Sn = sn,
                        ErrorCode = e
                    };
                    if (description != null)
                    {
                        error.Description = description.errorDiscription;
                    }
                    onError?.Invoke(error);
                });
            // A null queue means the sn has no LCT session, so the request is never sent.
            var list = SessionGroupManager.Instance.LCTSessionManager.GetRequestQueue(sn);
            if (list != null)
            {
                list.Add(req);
                return req;
            }

            error = new ResultInfo<object>()
            {
                t = null,
                obj = obj,
                Sn = sn,
                ErrorCode = (int)RequestError.Session,
                Description = "no session found"
            };
            onError?.Invoke(error);
            return null;
        }

        public IRequest GetSenderMode(string sn, Action<ResultInfo<SenderModeInfo>> onSucess,
            Action<ResultInfo<object>> onError,object obj = null)
        {
            ResultInfo<object> error = null;
            // Passes null as the payload; only the reply carries a SenderModeInfo.
            var req = new ObjectRequest<object, SenderModeInfo>((byte)ClassID.Ftp, 5,
                8, (byte)CacheType.Send, null, (o, c) =>
                {
                    //添加回调函数
                    var returnInfo = new ResultInfo<SenderModeInfo>
                    {
                        t = o,
                        obj = obj,
                        ErrorCode = c,
                        Sn = sn
                    };
                    onSucess?.Invoke(returnInfo);
                },
                (description, e) =>
                {
                    error = new ResultInfo<object>()
                    {
                        t = null,
                        obj = obj,
                        Sn = sn,
                        ErrorCode = e
                    };
                    if (description != null)
                    {
                        error.Description = description.errorDiscription;
                    }
                    onError?.Invoke(error);
                });
            // Looks up the same LCT queue as SetSenderMode, so both need the same session.
            var list = SessionGroupManager.Instance.LCTSessionManager.GetRequestQueue(sn);
            if (list != null)
            {
                list.Add(req);
                return req;
            }

            error = new ResultInfo<object>()
            {
                t = null,
                obj = obj,
                Sn = sn,
                ErrorCode = (int)RequestError.Session,
                Description = "no session found"
            };
            onError?.Invoke(error);
            return null;
        }
    }

    /// <summary>
    /// With DataContract and DataMember, a data contract serializer maps SenderOnly to the key
    /// senderOnly.
    /// </summary>
    [DataContract]
    public class SenderModeInfo
    {
        [DataMemberAttribute(Name = "senderOnly")]
        public bool SenderOnly { get; set; }
    }
}
