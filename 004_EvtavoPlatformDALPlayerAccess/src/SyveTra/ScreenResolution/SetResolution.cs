/*
 * Sends a width and height to a device over the SessionGroupManager LCT session. The reply is a
 * ResolutionResult holding a status code, the allowed width and height ranges, and a message.
 * SetResolutionInfo adds the request to the sn's LCT queue; if that queue is missing, it calls
 * onError at once with a session error and returns null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Platform.DAL.Player.Access.Session;
using Evtavo.Public.Net.Tcp;

namespace Evtavo.Platform.DAL.Player.Access.SyveTra.ScreenResolution
{
    public class Resolution
    {
        /// <summary>
        /// The DataMember names set the serialized keys to lower case.
        /// </summary>
        [DataMemberAttribute(Name = "width")]
        public int width { get; set; }
        [DataMemberAttribute(Name = "height")]
        public int height { get; set; }
    }

    public class ResolutionResult
    {
        /// <summary>
        /// 0:设置成功，1:设置出错，2:格式错误
        /// </summary>
        [DataMemberAttribute(Name = "status")]
        public int Status { get; set; }
        /// <summary>
        /// 分辨率校验范围
        /// </summary>
        [DataMemberAttribute(Name = "side")]
        public Side Side { get; set; }

        /// <summary>
        /// 描述信息
        /// </summary>
        [DataMemberAttribute(Name = "message")]
        public string Message { get; set; }
    }

    public class SetResolution : ISetResolution
    {
        /// <summary>
        /// On reply, the typed ResolutionResult and the code c both reach onSucess, so a caller can
        /// read ErrorCode as well as Status.
        /// </summary>
        public IRequest SetResolutionInfo(string sn, Resolution info, Action<ResultInfo<ResolutionResult>> onSucess, Action<ResultInfo<object>> onError,object obj = null)
        {
            ResultInfo<object> error = null;
            var req = new ObjectRequest<Resolution, ResolutionResult>((byte)ClassID.Screen, 19, 1, (byte)CacheType.Send, info, (o, c) =>
              {
                  var returnInfo = new ResultInfo<ResolutionResult>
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
            // Uses SessionGroupManager's LCT manager, not the sysset manager that the upgrade
            // calls use.
            var list = SessionGroupManager.Instance.LCTSessionManager.GetRequestQueue(sn);
            if (list != null)
            {
                list.Add(req);
                return req;
            }

            // This fixed description string reaches the caller unchanged.
            error = new ResultInfo<object>()
            {
                t = null,
                obj = obj,
                Sn = sn,
                ErrorCode = (int)RequestError.Session,
                Description = "CorrectTime"
            };
            onError?.Invoke(error);
            return null;
        }
    }

    /// <summary>
    /// 分辨调范围校验
    /// </summary>
    public class Side
    {
        /// <summary>
        /// Width and Height are lists whose length and order are not checked here.
        /// </summary>
        [DataMemberAttribute(Name = "width")]
        public List<int> Width { get; set; }
        [DataMemberAttribute(Name = "height")]
        public List<int> Height { get; set; }
    }

}
