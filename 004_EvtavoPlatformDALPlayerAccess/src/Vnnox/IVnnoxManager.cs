using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Public.Net.Tcp;
using System;

namespace Evtavo.Platform.DAL.Player.Access.Vnnox
{
    /// <summary>
    /// 维诺讯云管理对象
    /// </summary>
    public interface IVnnoxManager
    {
        /// <summary>
        /// 绑定服务
        /// </summary>
        /// <param name="sn">sn</param>
        /// <param name="serverInfo">服务器信息</param>
        /// <param name="onSuccess">绑定服务成功</param>
        /// <param name="onError">绑定服务失败</param>
        /// <param name="obj">额外的参数</param>
        /// <returns>请求对象</returns>
        IRequest BindServer(string sn, ServerInfo serverInfo, Action<ResultInfo<object>> onSuccess, Action<ResultInfo<object>> onError, object obj);
    }
}
