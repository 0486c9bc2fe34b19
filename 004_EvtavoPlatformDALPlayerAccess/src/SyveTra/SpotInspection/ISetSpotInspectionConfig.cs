/*
 * Declares one call that sends SpotInspectionInfo to device sn, returning an IRequest and
 * reporting through onSucess or onError, with obj optional.
 */
using System;
using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Public.Net.Tcp;

namespace Evtavo.Platform.DAL.Player.Access.SyveTra.SpotInspection
{
    public interface ISetSpotInspectionConfig
    {
        /// <summary>
        /// 设置点检配置
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        IRequest SetSpotInspectionInfo(string sn, SpotInspectionInfo info, 
            Action<ResultInfo<object>> onSucess, Action<ResultInfo<object>> onError, object obj = null);
    }
}
