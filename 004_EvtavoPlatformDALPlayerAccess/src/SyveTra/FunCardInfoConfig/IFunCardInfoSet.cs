using System;
using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Public.Net.Tcp;

namespace Evtavo.Platform.DAL.Player.Access.SyveTra.FunCardInfoConfig
{
    /// <summary>
    /// Set and get use the same FunCardInfoList type, so a value read back can be sent again as it
    /// is.
    /// </summary>
    public interface IFunCardInfoSet
    {
        /// <summary>
        /// 设置功能卡信息
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="info"></param>
        /// <param name="onSucess"></param>
        /// <param name="onError"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        IRequest SetFunCardInfo(string sn, FunCardInfoList info, 
            Action<ResultInfo<object>> onSucess, Action<ResultInfo<object>> onError, object obj = null);
        /// <summary>
        /// 获取功能卡信息
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="onSuccess"></param>
        /// <param name="onError"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        IRequest GetFunCardInfo(string sn, 
            Action<ResultInfo<FunCardInfoList>> onSuccess, Action<ResultInfo<object>> onError, object obj = null);
    }
}
