using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Platform.DAL.Player.Access.Time.Parameter;
using Evtavo.Public.Net.Tcp;
using System;

namespace Evtavo.Platform.DAL.Player.Access.Time
{
    /// <summary>
    /// 校准时间
    /// </summary>
    public interface ITimeManager
    {
        /// <summary>
        /// 校准时间
        /// </summary>
        /// <param name="sn">sn号</param>
        /// <param name="config">时区配置信息</param>
        /// <param name="onSuccess">校准时间成功，将返回校准后的时区配置信息</param>
        /// <param name="onError">校准时间失败</param>
        /// <param name="obj">扩展对象</param>
        /// <returns>请求对象</returns>
        IRequest CorrectTime(string sn, TimeZoneConfig config, Action<ResultInfo<TimeZoneConfig>> onSuccess, Action<ResultInfo<object>> onError,object obj=null);
        /// <summary>
        /// 设置校准时间配置
        /// </summary>
        /// <param name="sn">sn号</param>
        /// <param name="config">校准时间配置</param>
        /// <param name="onSuccess">设置校准时间成功</param>
        /// <param name="onError">设置校准时间失败</param>
        /// <param name="obj">扩展对象</param>
        /// <returns>请求对象</returns>
        IRequest SetCorrectTimeConfig(string sn, CorrectTimeConfig config, Action<ResultInfo<object>> onSuccess, Action<ResultInfo<object>> onError, object obj = null);
        /// <summary>
        /// 获取校准时间配置
        /// </summary>
        /// <param name="sn">sn号</param>
        /// <param name="onSuccess">获取校准时间配置成功，将返回校准时间配置信息</param>
        /// <param name="onError">获取校准时间配置失败</param>
        /// <param name="obj">扩展对象</param>
        /// <returns>请求对象</returns>
        IRequest GetCorrectTimeConfig(string sn, Action<ResultInfo<CorrectTimeConfig>> onSuccess, Action<ResultInfo<object>> onError, object obj = null);
    }
}
