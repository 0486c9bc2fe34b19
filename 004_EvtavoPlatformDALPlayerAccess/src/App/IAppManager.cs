using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Platform.DAL.Player.Access.Version;
using Evtavo.Public.Net.Tcp;
using System;
using System.Collections.Generic;

namespace Evtavo.Platform.DAL.Player.Access.App
{
    /// <summary>
    /// Every call takes the terminal serial number plus optional ip, port and token; the defaults
    /// of empty strings and -1 mean no direct connection details were given. Each returns the
    /// request so the caller can keep it, and obj is passed back unchanged in the result for the
    /// caller's own binding.
    /// </summary>
    public interface IAppManager
    {
        /// <summary>
        /// 获取已安装app信息
        /// </summary>
        /// <param name="sn">终端序列号</param>
        /// <param name="onSuccess">成功回调</param>
        /// <param name="onError">失败回调</param>
        /// <param name="obj">传入可绑定对象</param>
        /// <param name="ip">连接时可选择传入ip</param>
        /// <param name="port">连接时可选择传入端口</param>
        /// <param name="token">连接时可选择传入token</param>
        /// <returns>request</returns>
        IRequest GetInstalledSoftwareInfo(string sn, Action<ResultInfo<List<SoftwareVersionInfo>>> onSuccess, Action<ResultInfo<Object>> onError, Object obj = null, string ip = "", int port = -1, string token = "");

        /// <summary>
        /// 指令获取当前正在运行的Activity
        /// </summary>
        /// <param name="sn">终端序列号</param>
        /// <param name="onSuccess">成功回调</param>
        /// <param name="onError">>失败回调</param>
        /// <param name="obj">传入可绑定对象</param>
        /// <param name="ip">连接时可选择传入ip</param>
        /// <param name="port">连接时可选择传入端口</param>
        /// <param name="token">连接时可选择传入token</param>
        /// <returns>request</returns>
        IRequest GetRunningSoftwareInfo(string sn, Action<ResultInfo<List<SoftwareVersionInfo>>> onSuccess, Action<ResultInfo<Object>> onError, Object obj = null, string ip = "", int port = -1, string token = "");

        /// <summary>
        /// 卸载应用的指令
        /// </summary>
        /// <param name="sn">终端序列号</param>
        /// <param name="packetName">安装app的包名</param>
        /// <param name="onSuccess">成功回调</param>
        /// <param name="onError">失败回调</param>
        /// <param name="obj">传入可绑定对象</param>
        /// <param name="ip">连接时可选择传入ip</param>
        /// <param name="port">连接时可选择传入端口</param>
        /// <param name="token">连接时可选择传入token</param>
        /// <returns></returns>
        IRequest UnInstallSoftware(string sn, string packetName, Action<ResultInfo<Object>> onSuccess, Action<ResultInfo<Object>> onError, Object obj = null, string ip = "", int port = -1, string token = "");

        /// <summary>
        /// 运行应用：stop应用的指令
        /// </summary>
        /// <param name="sn">终端序列号</param>
        /// <param name="packageName">所要运行的App 包名</param>
        /// <param name="onSuccess">成功回调</param>
        /// <param name="onError">失败回调</param>
        /// <param name="obj">传入可绑定对象</param>
        /// <param name="ip">连接时可选择传入ip</param>
        /// <param name="port">连接时可选择传入端口</param>
        /// <param name="token">连接时可选择传入token</param>
        /// <returns>request</returns>
        IRequest StopSoftware(string sn, string packageName, Action<ResultInfo<Object>> onSuccess, Action<ResultInfo<Object>> onError, Object obj = null, string ip = "", int port = -1, string token = "");

        /// <summary>
        /// 运行应用：需要运行Apk的指令
        /// </summary>
        /// <param name="sn">终端序列号</param>
        /// <param name="packageName">所要运行的App 包名</param>
        /// <param name="onSuccess">成功回调</param>
        /// <param name="onError">失败回调</param>
        /// <param name="obj">传入可绑定对象</param>
        /// <param name="ip">连接时可选择传入ip</param>
        /// <param name="port">连接时可选择传入端口</param>
        /// <param name="token">连接时可选择传入token</param>
        /// <returns>request</returns>
        IRequest RunSoftware(string sn, string packageName, Action<ResultInfo<Object>> onSuccess, Action<ResultInfo<Object>> onError, Object obj = null, string ip = "", int port = -1, string token = "");
    }
}
