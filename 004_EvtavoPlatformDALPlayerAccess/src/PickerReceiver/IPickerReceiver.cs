using System.Collections.Generic;

namespace  Evtavo.Platform.DAL.Player.Access.PickerReceiver
{
	using Evtavo.Platform.DAL.Player.Access.Common;
	using Evtavo.Public.Net.Tcp;

	using System;
    /// <summary>
    /// 配置采集器。
    /// </summary>
    interface IPickerReceiver
    {
        /// <summary>
        /// 新增采集器
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="pickerList"></param>
        /// <param name="onSuccess"></param>
        /// <param name="onError"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        IRequest Add(string sn, List<PickerDiscription> pickerList, Action<ResultInfo<object>> onSuccess, Action<ResultInfo<object>> onError, object obj = null);
        /// <summary>
        /// 删除采集器
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="typeList"></param>
        /// <param name="onSuccess"></param>
        /// <param name="onError"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        IRequest Delete(string sn, List<PickerType> typeList, Action<ResultInfo<object>> onSuccess, Action<ResultInfo<object>> onError, object obj = null);
        /// <summary>
        /// 获取设备所有的采集器
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="onSuccess"></param>
        /// <param name="onError"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        IRequest Query(string sn, Action<ResultInfo<List<PickerDiscription>>> onSuccess, Action<ResultInfo<object>> onError, object obj = null);
    }
}
