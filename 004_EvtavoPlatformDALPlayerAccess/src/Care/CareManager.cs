/*
 * Reads and writes the terminal's iCare binding through TerminalRequest.Send: over the gateway
 * when port is 16674, otherwise over TCP on the main business session. The short overloads pass
 * port -1, so they always use TCP. Reads return CareConfiguation, which adds the online flag to
 * the stored settings; writes send a plain CareConfig.
 */
using System;
using System.Runtime.Serialization;
using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Platform.Gateway;
using Evtavo.Public.Net.Tcp;

namespace Evtavo.Platform.DAL.Player.Access.Care
{
    /// <summary>
    /// 终端上的 iCare 绑定：设置项加上终端报告的在线状态
    /// </summary>
    [DataContract]
    public class CareConfiguation : CareConfig
    {
        /// <summary>
        /// Only IsOnline is declared here, bound to the key isOnline; the other settings come from
        /// CareConfig.
        /// </summary>
        [DataMember(Name = "isOnline")]
        public bool IsOnline { get; set; }
    }

    /// <summary>
    /// iCare 配置：TCP 37（WHAT_ICARE_CONFIG）5/1 读、4/1 设；网关 GET/PUT /terminal/core/v1/care/bind（读时 ?language=0|1）
    /// </summary>
    public class CareManager : ICareManager
    {
        private class CareLanguage
        {
            public int language;
        }

        public IRequest GetCareConfig(string sn, LanguageType language, Action<ResultInfo<CareConfiguation>> onSucess,
            Action<ResultInfo<object>> onError, object obj = null)
        {
            return GetCareConfig(sn, language, onSucess, onError, "", -1, "", obj);
        }

        public IRequest GetCareConfig(string sn, LanguageType language, Action<ResultInfo<CareConfiguation>> onSucess,
            Action<ResultInfo<object>> onError, string ip, int port, string token, object obj = null)
        {
            // The language goes both into the gateway query, for example ?language=1 for a value
            // of 1, and into the TCP payload as {"language":1}, so either route carries it.
            string path = Url.GetCareConfig + "?language=" + (int)language;
            return TerminalRequest.Send<CareLanguage, CareConfiguation>(sn, Contract.WHAT_ICARE_CONFIG, Contract.ACTION_GET, 1, "GET", path,
                new CareLanguage() { language = (int)language }, onSucess, onError, obj, ip, port, token);
        }

        public IRequest SetCareConfig(string sn, CareConfig config, Action<ResultInfo<object>> onSucess
           , Action<ResultInfo<object>> onError, object obj = null)
        {
            return SetCareConfig(sn, config, onSucess, onError, "", -1, "", obj);
        }

        public IRequest SetCareConfig(string sn, CareConfig config, Action<ResultInfo<object>> onSucess,
            Action<ResultInfo<object>> onError, string ip, int port, string token, object obj = null)
        {
            // TOut is object, so onSucess receives the reply text unparsed as t.
            return TerminalRequest.Send<CareConfig, object>(sn, Contract.WHAT_ICARE_CONFIG, Contract.ACTION_SET, 1, "PUT", Url.SetCareConfig,
                config, onSucess, onError, obj, ip, port, token);
        }
    }
}
