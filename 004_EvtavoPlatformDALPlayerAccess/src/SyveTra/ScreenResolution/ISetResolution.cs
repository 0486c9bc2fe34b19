/*
 * Contract for pushing a resolution setting to one device, identified by its serial number.
 */
using System;
using System.Runtime.CompilerServices;
using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Public.Net.Tcp;

namespace Evtavo.Platform.DAL.Player.Access.SyveTra.ScreenResolution
{
    /// <summary>
    /// Success yields a ResolutionResult; failure goes to onError with an object payload.
    /// </summary>
    public interface ISetResolution
    {
        /// <summary>
        /// 设置分辨率
        /// </summary>
        IRequest SetResolutionInfo(string sn, Resolution info, Action<ResultInfo<ResolutionResult>> onSucess, Action<ResultInfo<object>> onError, object obj = null);
    }
}
