/*
 * Declares reading a terminal's care configuration in a chosen language and writing a CareConfig
 * to it; both return an IRequest and take success and error callbacks.
 */
using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Public.Net.Tcp;
using System;

namespace Evtavo.Platform.DAL.Player.Access.Care
{
    public interface ICareManager
    {
        IRequest GetCareConfig(string sn, LanguageType language, Action<ResultInfo<CareConfiguation>> onSucess,
            Action<ResultInfo<object>> onError, object obj = null);

        IRequest SetCareConfig(string sn, CareConfig config, Action<ResultInfo<object>> onSucess
           , Action<ResultInfo<object>> onError, object obj = null);
    }
}
