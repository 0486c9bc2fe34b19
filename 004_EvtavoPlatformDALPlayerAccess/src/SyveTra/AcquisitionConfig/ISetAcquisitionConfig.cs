/*
 * Declares one call that sends AcquisitionInfo to device sn, returning an IRequest and reporting
 * through onSucess or onError, with obj optional.
 */
using System;
using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Public.Net.Tcp;

namespace Evtavo.Platform.DAL.Player.Access.SyveTra.AcquisitionConfig
{
    public interface ISetAcquisitionConfig
    {
        /// <summary>
        /// 设置采集配置
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        IRequest SetAcquisitionInfo(string sn, AcquisitionInfo info, 
            Action<ResultInfo<object>> onSucess, Action<ResultInfo<object>> onError, object obj = null);
    }
}
