/*
 * Declares three HitScreen calls for device sn. SetHitScreenInfo sends a HitScreenInfo, while
 * BeginHitScreen and EndHitScreen switch the mode without data. Each call returns an IRequest and
 * reports through onSucess or onError.
 */
using System;
using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Public.Net.Tcp;

namespace Evtavo.Platform.DAL.Player.Access.SyveTra.HitScreen
{
    public interface ISetHitScreen
    {
        /// <summary>
        /// 设置隐藏屏幕信息
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        IRequest SetHitScreenInfo(string sn, HitScreenInfo info, Action<ResultInfo<object>> onSucess, Action<ResultInfo<object>> onError, object obj = null);
        /// <summary>
        /// 开始隐藏屏幕
        /// </summary>
        /// <returns></returns>
        IRequest BeginHitScreen(string sn, Action<ResultInfo<object>> onSucess, Action<ResultInfo<object>> onError, object obj = null);
        /// <summary>
        /// 结束隐藏屏幕
        /// </summary>
        /// <returns></returns>
        IRequest EndHitScreen(string sn, Action<ResultInfo<object>> onSucess, Action<ResultInfo<object>> onError, object obj = null);
    }
}
