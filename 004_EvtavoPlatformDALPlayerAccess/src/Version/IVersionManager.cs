using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Public.Net.Tcp;
using System;
using System.Collections.Generic;

namespace Evtavo.Platform.DAL.Player.Access.Version
{
    /// <summary>
    /// 版本管理
    /// </summary>
    public interface IVersionManager
    {
        /// <summary>
        /// 获取软件版本
        /// </summary>
        /// <param name="sn">sn号</param>
        /// <param name="packageNames">程序包名称列表</param>
        /// <param name="onSuccess">获取软件版本成功</param>
        /// <param name="onError">获取软件版本失败</param>
        /// <param name="obj">扩展对象</param>
        /// <returns>请求对象</returns>
        IRequest GetSoftwareVersion(string sn,List<string>packageNames, Action<ResultInfo<List<SoftwareVersionInfo>>> onSuccess, Action<ResultInfo<object>> onError, object obj = null);

        /// <summary>
        /// 获取固件版本
        /// </summary>
        /// <param name="sn">sn</param>
        /// <param name="onSuccess">获取固件版本成功</param>
        /// <param name="onError">获取固件版本失败</param>
        /// <param name="obj">扩展对象</param>
        /// <returns>请求对象</returns>
        IRequest GetFirmwareVersion(string sn, Action<ResultInfo<FirmwareVersionInfo>> onSuccess, Action<ResultInfo<object>> onError, object obj = null);
    }
}
