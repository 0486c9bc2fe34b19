using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Platform.DAL.Player.Access.VideoControl.Parameter;
using Evtavo.Public.Net.Tcp;
using System;

namespace Evtavo.Platform.DAL.Player.Access.VideoControl
{
    /// <summary>
    /// 视频管理接口
    /// </summary>
    public interface IVideoManager
    {
        /// <summary>
        /// 设置Edid
        /// </summary>
        /// <param name="sn">sn</param>
        /// <param name="edidParam">edid参数</param>
        /// <param name="onSuccess">设置成功</param>
        /// <param name="onError">设置失败</param>
        /// <param name="obj">额外参数</param>
        /// <returns>请求对象</returns>
        IRequest SetEdid(string sn, EdidParam edidParam, Action<ResultInfo<object> > onSuccess, Action<ResultInfo<object>> onError, object obj = null);
        /// <summary>
        /// 获取EDID
        /// </summary>
        /// <param name="sn">sn</param>
        /// <param name="onSuccess">获取成功（参数为EDID参数）</param>
        /// <param name="onError">获取失败</param>
        /// <param name="obj">额外对象</param>
        /// <returns>请求对象</returns>
        IRequest GetEdid(string sn, Action<ResultInfo<EdidParam> > onSuccess, Action<ResultInfo<object>> onError, object obj = null);
        /// <summary>
        /// 获取视频播放配置信息
        /// </summary>
        /// <param name="sn">sn</param>
        /// <param name="onSuccess">获取成到（参数为视频播放配置信息）</param>
        /// <param name="onError">获取失败</param>
        /// <param name="obj">额外对象</param>
        /// <returns>请求对象</returns>
        IRequest GetVideoControlInfo(string sn, Action<ResultInfo<VideoControlInfo>> onSuccess, Action<ResultInfo<object>> onError, object obj = null);
        /// <summary>
        /// 设置视频播放配置信息
        /// </summary>
        /// <param name="sn">sn</param>
        /// <param name="videoInfo">视频播放配置信息对象</param>
        /// <param name="onSuccess">设置成功</param>
        /// <param name="onError">设置失败</param>
        /// <param name="obj">额外对象</param>
        /// <returns>请求对象</returns>
        IRequest SetVideoControlInfo(string sn, VideoControlInfo videoInfo, Action<ResultInfo<object>> onSuccess, Action<ResultInfo<object>> onError, object obj = null);
    }
}
