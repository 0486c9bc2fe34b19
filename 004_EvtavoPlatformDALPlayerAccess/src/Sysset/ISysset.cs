using Evtavo.Public.Net.Tcp;
using System;

namespace Evtavo.Platform.DAL.Player.Access.Sysset
{
    /// <summary>
    /// Unlike the other request interfaces, these callbacks use plain Action and Action&lt;string,
    /// int&gt; for errors, not ResultInfo.
    /// </summary>
    interface ISysset
    {
        /// <summary>
        /// 请求屏幕校准自身时间。
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="onSuccess">请求成功后触发的回调方法。</param>
        /// <param name="onError">请求失败后触发的回调方法。</param>
        /// <returns>请求对象</returns>
        IRequest CalibrateTime(string sn, Action onSuccess, Action<string, int> onError);

        /// <summary>
        /// 请求屏幕校准自身时间和时区。
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="onSuccess">请求成功后触发的回调方法。</param>
        /// <param name="onError">请求失败后触发的回调方法。</param>
        /// <returns>请求对象</returns>
        IRequest CalibrateTimeAndZone(string sn, Action onSuccess, Action<string, int> onError);

        /// <summary>
        /// 请求修改时区。
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="zoneId">时区的UUID</param>
        /// <param name="onSuccess">请求成功后触发的回调方法。</param>
        /// <param name="onError">请求失败后触发的回调方法。</param>
        /// <returns>请求对象</returns>
        IRequest SetZone(string sn, string zoneId, Action onSuccess, Action<string, int> onError);

        /// <summary>
        /// 请求获取时区。
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="onSuccess">请求成功后触发的回调方法。</param>
        /// <param name="onError">请求失败后触发的回调方法。</param>
        /// <returns>请求对象</returns>
        IRequest GetZone(string sn, Action<string> onSuccess, Action<string, int> onError);

        /// <summary>
        /// 请求终端设备重启。
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="onSuccess">请求成功后触发的回调方法。</param>
        /// <param name="onError">请求失败后触发的回调方法。</param>
        /// <returns>请求对象</returns>
        IRequest Reboot(string sn, Action onSuccess, Action<string, int> onError);

        /// <summary>
        /// 终端设备重启保留用户数据。
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="reason">重启原因。</param>
        /// <param name="onSuccess">请求成功后触发的回调方法。</param>
        /// <param name="onError">请求失败后触发的回调方法。</param>
        /// <returns>请求对象</returns>
        IRequest RebootSwipeUserData(string sn, String reason, Action onSuccess, Action<string, int> onError);
    }
}
