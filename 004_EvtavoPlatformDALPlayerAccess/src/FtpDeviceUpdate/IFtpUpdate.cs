/*
 * Contract for driving a device update, with each device identified by its serial number. It
 * covers queries for functions, version, file presence and MD5, a viability check, starting the
 * update with a TaskJson, and polling its state. Each of these methods returns an IRequest and
 * reports through either the success or the error callback. Two synchronous members handle
 * reconnection and connection state.
 */
using System;
using System.Runtime.CompilerServices;
using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Public.Net.Tcp;

namespace Evtavo.Platform.DAL.Player.Access.FtpDeviceUpdate
{
    public interface IFtpUpdate
    {
        /// <summary>
        /// 获取设备的功能列表
        /// </summary>
        IRequest GetFunctionList(string sn, Action<ResultInfo<SupportFuncList>> onSuccess, Action<ResultInfo<object>> onError, object obj = null);

        /// <summary>
        /// 获取设备是否可以升级
        /// </summary>
        IRequest GetIsViableUpdate(string sn, PackageDescription updateJson, Action<ResultInfo<object>> onSuccess, Action<ResultInfo<object>> onError, object obj = null);

        /// <summary>
        /// 查询更新文件是否存在
        /// </summary>
        IRequest IsExistUpdateFile(string sn, UrlPath urlPath, Action<ResultInfo<FileIsExist>> onSuccess, Action<ResultInfo<object>> onError, object obj = null);

        /// <summary>
        /// 获取更新文件MD5
        /// </summary>
        IRequest GetUpdateFileMd5(string sn, UrlPath urlPath, Action<ResultInfo<FileMd5>> onSuccess, Action<ResultInfo<object>> onError, object obj = null);

        /// <summary>
        /// 启动更新
        /// </summary>
        IRequest StartUpdate(string sn, TaskJson updateParam, Action<ResultInfo<object>> onSuccess, Action<ResultInfo<object>> onError, object obj = null);

        /// <summary>
        /// 获取升级状态
        /// </summary>
        IRequest GetUpdateState(string sn, GetProgressData triggerSource, Action<ResultInfo<UpdateState>> onSuccess, Action<ResultInfo<object>> onError, object obj = null);

        /// <summary>
        /// 获取设备版本
        /// </summary>
        IRequest GetDeviceVersion(string sn, Action<ResultInfo<FtpJson>> onSuccess, Action<ResultInfo<object>> onError, object obj = null);

        /// <summary>
        /// Takes the serial number together with the address and port to use for that device's
        /// connection.
        /// </summary>
        void Reconect(string sn, string ip, int port);

        /// <summary>
        /// Reports whether the device with this serial number is connected, returning the answer
        /// directly with no callback.
        /// </summary>
        bool GetConnectState(string sn);
    }
}
