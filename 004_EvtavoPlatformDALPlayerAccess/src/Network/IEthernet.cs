using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Public.Net.Tcp;
using System;
using System.Collections.Generic;

namespace Evtavo.Platform.DAL.Player.Access.Network
{
    /// <summary>
    /// Both calls work on a list of configurations, so the getter may return several adapters and
    /// the setter sends the whole list.
    /// </summary>
    interface IEthernet
    {
        /// <summary>
        /// 请求获取网络配置
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="onSuccess"></param>
        /// <param name="onError"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        IRequest GetNetworkConfiguration(string sn, Action<ResultInfo<List<EthernetConfiguration>>> onSuccess, Action<ResultInfo<object>> onError, object obj = null);
        /// <summary>
        /// 请求设置网络配置
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="networkList"></param>
        /// <param name="onSuccess"></param>
        /// <param name="onError"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        IRequest SetNetworkConfiguration(string sn, List<EthernetConfiguration> networkList, Action<ResultInfo<object>> onSuccess, Action<ResultInfo<object>> onError, object obj = null);
    }
}
