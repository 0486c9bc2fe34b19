using Evtavo.Public.Net.Tcp;
using System;

namespace  Evtavo.Platform.DAL.Player.Access.Peripherals
{
    /// <summary>
    /// 光照感应器。
    /// </summary>
    interface ILightSensor
    {
        /// <summary>
        /// 获取环境亮度。
        /// </summary>
        /// <param name="onSuccess">成功回调。</param>
        /// <param name="onError">失败回调。</param>
        /// <returns>请求对象</returns>
        IRequest GetEnvironmentBrightness(string sn, Action<float> onSuccess, Action<string, int> onError);
    }
}
