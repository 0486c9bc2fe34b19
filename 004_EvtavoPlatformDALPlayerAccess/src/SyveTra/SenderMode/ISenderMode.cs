/*
 * Contract for setting and reading a device's sender mode by serial number; both methods return an
 * IRequest and answer through callbacks.
 */
using System;
using System.Runtime.CompilerServices;
using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Public.Net.Tcp;

namespace Evtavo.Platform.DAL.Player.Access.SyveTra.SenderMode
{
    /// <summary>
    /// SetSenderMode sends a SenderModeInfo and GetSenderMode returns one, but the setter's success
    /// payload is only an object.
    /// </summary>
    public interface ISenderMode
    {
        /// <summary>
        /// 设置发送卡点模式
        /// </summary>
        IRequest SetSenderMode(string sn, SenderModeInfo info,
            Action<ResultInfo<object>> onSucess, Action<ResultInfo<object>> onError, object obj = null);

        /// <summary>
        /// 获取发送卡点模式
        /// </summary>
        IRequest GetSenderMode(string sn, Action<ResultInfo<SenderModeInfo>> onSucess, Action<ResultInfo<object>> onError, object obj = null);
    }
}
