using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Public.Net.Tcp;
using System;

namespace Evtavo.Platform.DAL.Player.Access.Upgrade
{
    /// <summary>
    /// 升级管理(通过平台端对终端升级时的驱动)
    /// </summary>
    public interface IUpgradeManager
    {
        /// <summary>
        /// 升级软件
        /// </summary>
        /// <param name="sn">sn</param>
        /// <param name="param">升级参数信息</param>
        /// <param name="onSucess">升级成功</param>
        /// <param name="onFailed">升级失败</param>
        /// <param name="obj">扩展参数对象</param>
        /// <returns>请求对象</returns>
        IRequest UpgradeSoftware(string sn, UpgradeParameter param, Action< ResultInfo<object> >onSucess, Action < ResultInfo<object> > onFailed,object obj=null);
        /// <summary>
        /// 验证更新包
        /// </summary>
        /// <param name="sn">sn</param>
        /// <param name="data">更新包数据信息</param>
        /// <param name="onSuccess">验证成功</param>
        /// <param name="onError">验证失败</param>
        /// <param name="obj">扩展对象</param>
        /// <returns>请求对象</returns>
        IRequest VerifyPackage(string sn, object data, Action< ResultInfo<object> > onSuccess, Action<ResultInfo<object>> onError, object obj = null);
    }
}
