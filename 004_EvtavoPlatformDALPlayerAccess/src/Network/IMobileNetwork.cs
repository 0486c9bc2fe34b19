using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Public.Net.Tcp;
using System;

namespace  Evtavo.Platform.DAL.Player.Access.Network
{
    /// <summary>
    ///  移动网络设置。
    /// </summary>
    interface IMobileNetwork
    {
        /// <summary>
        /// 获取移动网络Sim卡硬件情况
        /// </summary>
        /// <param name="onSuccess">成功回调。</param>
        /// <param name="onError">失败回调。</param>
        /// <returns>请求对象</returns>
        IRequest GetHardwareExisted(string sn, Action<ResultInfo<HardwareExisted>> onSuccess, Action<ResultInfo<object>> onError,object obj=null);
        /// <summary>
        /// 获取移动网络配置。
        /// </summary>
        /// <param name="onSuccess">成功回调。</param>
        /// <param name="onError">失败回调。</param>
        /// <returns>请求对象</returns>
        IRequest GetConfiguration(string sn, Action<ResultInfo<MobileNetworkConfiguration>> onSuccess, Action<ResultInfo<object>> onError, object obj = null);

        /// <summary>
        /// 设置移动网络配置。
        /// </summary>
        /// <param name="sn">应带发送请求的sn码。</param>
        /// <param name="configuration">移动网络配置</param>
        /// <param name="onSuccess">成功回调。</param>
        /// <param name="onError">失败回调。</param>
        /// <param name="obj">可变参数</param>
        /// <returns>请求对象</returns>
        IRequest SetConfiguration(string sn, MobileNetworkConfiguration configuration, Action<ResultInfo<object>> onSuccess, Action<ResultInfo<object>> onError, object obj = null);
    }
}
