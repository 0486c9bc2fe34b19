using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Platform.DAL.Player.Access.Session;
using Evtavo.Public.Net.Tcp;

namespace Evtavo.Platform.DAL.Player.Access.PickerReceiver
{
    /// <summary>
    /// 采集结果的接收者
    /// </summary>
    public class ReceiverDiscription
    {
        [JsonProperty("destination")]
        public OutputDestination Destination { get; set; }

        [JsonProperty("persistent")]
        public bool IsPersistent { get; set; }
    }

    /// <summary>
    /// 一个采集器：类型、采集方式、周期（毫秒）及接收者
    /// </summary>
    public class PickerDiscription
    {
        [JsonProperty("type")]
        public PickerType Type { get; set; }

        [JsonProperty("action")]
        public PickActionType Action { get; set; }

        [JsonProperty("period")]
        public int Period { get; set; }

        [JsonProperty("receivers")]
        public List<ReceiverDiscription> Receivers { get; set; }

        public PickerDiscription() { }

        public PickerDiscription(PickerType type, PickActionType action, int period, List<ReceiverDiscription> receivers)
        {
            Type = type;
            Action = action;
            Period = period;
            Receivers = receivers;
        }
    }

    /// <summary>
    /// 终端采集器管理（主业务会话，what 36 WHAT_PICKER_RECEIVER：type 1，action 2 添加、3 删除、5 查询）
    /// </summary>
    public class Pickerreceiver : IPickerReceiver
    {
        public class PickerListData
        {
            public List<PickerDiscription> pickers = new List<PickerDiscription>();
        }

        public class PickerTypeListData
        {
            public List<PickerType> types = new List<PickerType>();
        }

        public IRequest Add(string sn, List<PickerDiscription> pickerList, Action<ResultInfo<object>> onSuccess, Action<ResultInfo<object>> onError, object obj = null)
        {
            return Send(sn, Contract.ACTION_ADD, new PickerListData() { pickers = pickerList }, onSuccess, onError, obj, "Add");
        }

        public IRequest Delete(string sn, List<PickerType> typeList, Action<ResultInfo<object>> onSuccess, Action<ResultInfo<object>> onError, object obj = null)
        {
            return Send(sn, Contract.ACTION_DELETE, new PickerTypeListData() { types = typeList }, onSuccess, onError, obj, "Delete");
        }

        public IRequest Query(string sn, Action<ResultInfo<List<PickerDiscription>>> onSuccess, Action<ResultInfo<object>> onError, object obj = null)
        {
            ResultInfo<object> error = new ResultInfo<object>() { t = null, obj = obj, Sn = sn };
            var request = new ObjectRequest<object, PickerListData>(Contract.WHAT_PICKER_RECEIVER, Contract.ACTION_GET, Contract.TYPE_PICKER, 0, null,
                (o, c) => { onSuccess?.Invoke(new ResultInfo<List<PickerDiscription>>() { t = o?.pickers, obj = obj, Sn = sn }); },
                (description, errorCode) => { error.ErrorCode = errorCode; error.Description = description?.errorDiscription; onError?.Invoke(error); });
            return Enqueue(sn, request, error, onError, "Query");
        }

        private IRequest Send<T>(string sn, byte action, T data, Action<ResultInfo<object>> onSuccess, Action<ResultInfo<object>> onError, object obj, string name)
        {
            ResultInfo<object> result = new ResultInfo<object>() { t = null, obj = obj, Sn = sn };
            var request = new ObjectRequest<T, object>(Contract.WHAT_PICKER_RECEIVER, action, Contract.TYPE_PICKER, 0, data,
                (o, c) => { onSuccess?.Invoke(result); },
                (description, errorCode) => { result.ErrorCode = errorCode; result.Description = description?.errorDiscription; onError?.Invoke(result); });
            return Enqueue(sn, request, result, onError, name);
        }

        private IRequest Enqueue(string sn, IRequest request, ResultInfo<object> error, Action<ResultInfo<object>> onError, string name)
        {
            RequestQueue queue = SessionGroupManager.Instance.MainBusinessSessionManager.GetRequestQueue(sn);
            if (queue != null)
            {
                queue.Add(request);
                return request;
            }
            error.ErrorCode = SysDefine.ERROR_NO_SESSION;
            error.Description = name + "() no session.";
            onError?.Invoke(error);
            return null;
        }
    }
}
