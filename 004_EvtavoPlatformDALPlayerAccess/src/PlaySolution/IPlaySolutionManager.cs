using System;
using System.Collections.Generic;
using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Public.Net.Tcp;

namespace  Evtavo.Platform.DAL.Player.Access.PlaySolution
{
    /// <summary>
    /// StartTransfer returns a CheckTransferResult, and a transfer then ends with EndTransfer or is
    /// broken off with ErrorTransfer. StartPlay has no default for obj, unlike the other calls
    /// here, so callers must always pass it.
    /// </summary>
    interface IPlaySolutionManager
    {
        /// <summary>
        /// 异步获取播放方案描述信息
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="onSuccess"></param>
        /// <param name="onError"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        IRequest GetAllPlaySolutionDiscriptions(string sn, Action<ResultInfo<List<SolutionDiscription>>> onSuccess,
            Action<ResultInfo<object>> onError, object obj = null);
        
        /// <summary>
        /// 开始播放方案
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="identifier"></param>
        /// <param name="onSuccess"></param>
        /// <param name="onError"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        IRequest StartPlay(string sn, string identifier, Action<ResultInfo<object>> onSuccess,
            Action<ResultInfo<object>> onError, object obj);
        /// <summary>
        /// 暂停当前播放的本地播放方案
        /// </summary>
        /// <param name="onSuccess"></param>
        /// <param name="onError"></param>
        /// <param name="identifier"></param>
        /// <returns></returns>
        IRequest PausePlay(string sn,string identifier, Action<ResultInfo<object>> onSuccess, Action<ResultInfo<object>> onError, object obj = null);

        /// <summary>
        /// 恢复播放被暂停的方案
        /// </summary>
        /// <param name="onSuccess"></param>
        /// <param name="onError"></param>
        /// <param name="identifier"></param>
        /// <returns></returns>
        IRequest ResumePlay(string sn, string identifier, Action<ResultInfo<object>> onSuccess, Action<ResultInfo<object>> onError,
            object obj = null);
        /// <summary>
        /// 停止播放方案
        /// </summary>
        /// <param name="onSuccess"></param>
        /// <param name="onError"></param>
        /// <param name="identifier">方案标识符</param>
        /// <returns></returns>
        IRequest StopPlay(string sn, string identifier, Action<ResultInfo<object>> onSuccess, Action<ResultInfo<object>> onError,
            object obj = null);
        /// <summary>
        /// 传输方案
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="pulishInfos"></param>
        /// <param name="onSuccess"></param>
        /// <param name="onError"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        IRequest StartTransfer(string sn, PreloadInformation pulishInfos, Action<ResultInfo<CheckTransferResult>> onSuccess,
            Action<ResultInfo<object>> onError, object obj = null);


        /// <summary>
        /// 传输方案完毕
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="confirmInfo"></param>
        /// <param name="onSuccess"></param>
        /// <param name="onError"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        IRequest EndTransfer(string sn, ConfirmInformation confirmInfo, Action<ResultInfo<object>> onSuccess,
            Action<ResultInfo<object>> onError, object obj = null);

        /// <summary>
        /// 中断传输方案
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="onSuccess"></param>
        /// <param name="onError"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        IRequest ErrorTransfer(string sn, Action<ResultInfo<object>> onSuccess,
            Action<ResultInfo<object>> onError, object obj = null);

        /// <summary>
        /// 删除播放方案
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="deleteList"></param>
        /// <param name="onSuccess"></param>
        /// <param name="onError"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        IRequest Delete(string sn, List<BaseSolutionDiscription> deleteList, Action<ResultInfo<object>> onSuccess,
            Action<ResultInfo<object>> onError, object obj = null);
    }
}
