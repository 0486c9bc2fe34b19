/*
 * Declares the contract for reading and writing a player's VPN settings, addressed by serial
 * number plus ip, port and token. Results arrive through callbacks: a successful set reports the
 * config it applied, and a set failure is also typed with the config, while a get failure carries
 * a plain object.
 */
using System;
using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Public.Net.Tcp;
using Evtavo.Platform.DAL.Player.Access.VPN.Parameter;

namespace Evtavo.Platform.DAL.Player.Access.VPN
{
    public interface IVPNManager
    {
        /// <summary>
        /// 设置VPN配置
        /// </summary>
        /// <param name="sn">终端序列号</param>
        /// <param name="config">VPN配置参数</param>
        /// <param name="onSuccess">设置成功后，成功的回调</param>
        /// <param name="onError">设置失败后，失败的回调</param>
        /// <returns>设置请求体</returns>
        IRequest SetVPNConfig(string sn, VPNConfigPara config, Action<ResultInfo<VPNConfigPara>> onSuccess, Action<ResultInfo<VPNConfigPara>> onError, string ip, int port, string token, Object obj = null);

        /// <summary>
        /// 获取VPN配置
        /// </summary>
        IRequest GetVPNConfig(string sn,
            Action<ResultInfo<VPNConfigPara>> onSuccess,
            Action<ResultInfo<Object>> onError,
            string ip, int port, string token, Object obj = null);
    }
}
