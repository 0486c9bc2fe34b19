/*
 * Declares turning group swap screen mode on and off for device sn. Only the open call carries a
 * GroupSwapScreenInfo; closing takes no data. Both calls return an IRequest and report through
 * callbacks.
 */
using System;
using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Public.Net.Tcp;

namespace Evtavo.Platform.DAL.Player.Access.SyveTra.GroupSwap
{
    public interface ISetGroupSwapScreen
    {
        /// <summary>
        /// 开启组换屏模式信息
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        IRequest OpenGroupSwapScreenInfo(string sn, GroupSwapScreenInfo info,
        Action<ResultInfo<object>> onSucess, Action<ResultInfo<object>> onError, object obj = null);
        /// <summary>
        /// 关闭组换屏模式信息
        /// </summary>
        /// <returns></returns>
        IRequest CloseGroupSwapScreenInfo(string sn, Action<ResultInfo<object>> onSucess, Action<ResultInfo<object>> onError, object obj = null);
    }
}
