namespace Evtavo.Platform.DAL.Player.Access.Network
{
	using System;
	using System.Collections.Generic;

	using Evtavo.Platform.DAL.Player.Access.Common;
	using Evtavo.Public.Net.Tcp;

    /// <summary>
    /// Every call takes the device sn first and reports through onSuccess or onError, with obj
    /// passed through for the caller.
    /// </summary>
    interface IWifiManager
    {
        /// <summary>
        /// 获取wifi开关状态
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="onSuccess">Must be Evtavo.Platform.DAL.Player.Access.Network.WifiState</param>
        /// <param name="onError"></param>
        /// <returns></returns>
        IRequest GetWifiEnabled(string sn, Action<ResultInfo<WifiState>> onSuccess, Action<ResultInfo<object>> onError, object obj = null);

        /// <summary>
        /// 设置enable开关
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="enable"></param>
        /// <param name="onSuccess"></param>
        /// <param name="onError"></param>
        /// <returns></returns>
        IRequest SetWifiEnabled(string sn,bool enable, Action<ResultInfo<object>> onSuccess, Action<ResultInfo<object>> onError, object obj = null);

        /// <summary>
        /// 获取扫描出来的wifi列表
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="onSuccess"></param>
        /// <param name="onError"></param>
        /// <returns></returns>
        IRequest GetWifiList(string sn, Action<ResultInfo<List<WifiDescription>>> onSuccess, Action<ResultInfo<object>> onError, object obj = null);

        /// <summary>
        /// 连接某个wifi
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="ssid"></param>
        /// <param name="password"></param>
        /// <param name="onSuccess"></param>
        /// <param name="onError"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        IRequest TryConnect(string sn, string ssid, string password, Action<ResultInfo<object>> onSuccess, Action<ResultInfo<object>> onError, object obj = null);

        /// <summary>
        /// 断开连接某个wifi
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="ssid"></param>
        /// <param name="onSuccess"></param>
        /// <param name="onError"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        IRequest Disconnect(string sn, string ssid, Action<ResultInfo<object>> onSuccess, Action<ResultInfo<object>> onError, object obj);

        /// <summary>
        /// 若PC端请求发送wifi连接的时候,要发这条请求,不然连接失败后,手机连接上后会再次去连接以前的ssid,而不是连接刚连接失败的wifi
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="ssid"></param>
        /// <param name="onSuccess"></param>
        /// <param name="onError"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        IRequest Forget(string sn, string ssid, Action<ResultInfo<object>> onSuccess, Action<ResultInfo<object>> onError, object obj);

        /// <summary>
        /// 获取wifi账户分享账户信息
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="onSuccess"></param>
        /// <param name="onError"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        IRequest GetWifiApAccount(string sn, Action<ResultInfo<WifiApDescription>> onSuccess, Action<ResultInfo<object>> onError, object obj);

        /// <summary>
        /// 修改wifi账户分享信息
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="account"></param>
        /// <param name="onSuccess"></param>
        /// <param name="onError"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        IRequest ModifyWifiApAccount(string sn, WifiApDescription account, Action<ResultInfo<object>> onSuccess, Action<ResultInfo<object>> onError, object obj);
	}
}
