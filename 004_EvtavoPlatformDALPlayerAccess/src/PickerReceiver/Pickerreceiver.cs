/*
 * Adds, deletes and lists the terminal's data pickers through TerminalRequest.Send with port -1,
 * so every call goes over TCP on the main business session. Add sends full PickerDiscription
 * objects, Delete names pickers only by their types, and Query unwraps the returned list. The JSON
 * key names come from the JsonProperty attributes on the description classes.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Evtavo.Platform.DAL.Player.Access.Common;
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

        /// <summary>
        /// The parameterless constructor lets the JSON reader build instances when Query replies
        /// are deserialized.
        /// </summary>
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
            /// <summary>
            /// pickers starts empty, but Add replaces it with the caller's list, so a null list
            /// replaces it too.
            /// </summary>
            public List<PickerDiscription> pickers = new List<PickerDiscription>();
        }

        public class PickerTypeListData
        {
            public List<PickerType> types = new List<PickerType>();
        }

        public IRequest Add(string sn, List<PickerDiscription> pickerList, Action<ResultInfo<object>> onSuccess, Action<ResultInfo<object>> onError, object obj = null)
        {
            // With port -1 the path text is never a gateway path; it only appears in the
            // no-session error, for example "Add() no session.".
            return TerminalRequest.Send<PickerListData, object>(sn, Contract.WHAT_PICKER_RECEIVER, Contract.ACTION_ADD, Contract.TYPE_PICKER, "POST", "Add()",
                new PickerListData() { pickers = pickerList }, onSuccess, onError, obj, "", -1, "");
        }

        public IRequest Delete(string sn, List<PickerType> typeList, Action<ResultInfo<object>> onSuccess, Action<ResultInfo<object>> onError, object obj = null)
        {
            // Delete uses the delete action and sends only the types as {"types":[...]}.
            return TerminalRequest.Send<PickerTypeListData, object>(sn, Contract.WHAT_PICKER_RECEIVER, Contract.ACTION_DELETE, Contract.TYPE_PICKER, "POST", "Delete()",
                new PickerTypeListData() { types = typeList }, onSuccess, onError, obj, "", -1, "");
        }

        public IRequest Query(string sn, Action<ResultInfo<List<PickerDiscription>>> onSuccess, Action<ResultInfo<object>> onError, object obj = null)
        {
            // The reply is read as PickerListData and reduced to its list; a null reply gives a
            // null list, and obj and sn are set again from this call.
            return TerminalRequest.Send<object, PickerListData>(sn, Contract.WHAT_PICKER_RECEIVER, Contract.ACTION_GET, Contract.TYPE_PICKER, "GET", "Query()", null,
                r => { onSuccess?.Invoke(new ResultInfo<List<PickerDiscription>>() { t = r.t?.pickers, obj = obj, Sn = sn }); }, onError, obj, "", -1, "");
        }
    }
}
