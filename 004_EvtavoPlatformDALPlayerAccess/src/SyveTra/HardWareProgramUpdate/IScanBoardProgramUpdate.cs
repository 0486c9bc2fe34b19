/*
 * Declares a start and end pair for scan board program update mode on device sn. Neither call
 * carries data. Both return an IRequest and report through onSucess or onError, with obj
 * defaulting to null.
 */
using System;
using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Public.Net.Tcp;

namespace Evtavo.Platform.DAL.Player.Access.SyveTra.HardWareProgramUpdate
{
    public interface IScanBoardProgramUpdate
    {
        /// <summary>
        /// 开启硬件更新模式
        /// </summary>
        /// <returns></returns>
        IRequest StartScanBoardProgramUpdate(string sn, Action<ResultInfo<object>> onSucess, Action<ResultInfo<object>> onError, object obj = null);
        /// <summary>
        /// 关闭硬件更新模式
        /// </summary>
        /// <returns></returns>
        IRequest EndScanBoardProgramUpdate(string sn, Action<ResultInfo<object>> onSucess, Action<ResultInfo<object>> onError, object obj = null);
    }
}
