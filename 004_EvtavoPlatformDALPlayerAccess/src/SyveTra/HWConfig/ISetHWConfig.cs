/*
 * Declares sending HWConfigInfo to device sn, returning an IRequest and reporting the outcome
 * through onSucess or onError.
 */
using System;
using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Public.Net.Tcp;

namespace Evtavo.Platform.DAL.Player.Access.SyveTra.HWConfig
{
    public interface ISetHWConfig
    {
        /// <summary>
        /// 设置硬件配置信息
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        IRequest SetHWConfigInfo(string sn, HWConfigInfo info, Action<ResultInfo<object>> onSucess, Action<ResultInfo<object>> onError, object obj = null);
    }
}
