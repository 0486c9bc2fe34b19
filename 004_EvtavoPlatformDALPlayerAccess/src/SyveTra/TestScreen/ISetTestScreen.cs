/*
 * Declares test screen control for device sn. BeginTestScreen and EndTestScreen carry no data. The
 * five setters each send one info object: WindowSettingInfo, GradientColorInfo, GridColorInfo,
 * LocationInfo or SolidColorInfo. Every method returns an IRequest and reports the outcome through
 * onSucess or onError, with an optional obj that defaults to null.
 */
using System;
using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Public.Net.Tcp;

namespace Evtavo.Platform.DAL.Player.Access.SyveTra.TestScreen
{
    /// <summary>
    /// Declared public, so callers outside the assembly can use it; all seven members share one
    /// callback signature, differing only in the info argument.
    /// </summary>
    public interface ISetTestScreen
    {
        /// <summary>
        /// 开始测试屏幕
        /// </summary>
        /// <returns></returns>
        IRequest BeginTestScreen(string sn, Action<ResultInfo<object>> onSucess, Action<ResultInfo<object>> onError, object obj = null);
        /// <summary>
        /// 结束测试屏幕
        /// </summary>
        /// <returns></returns>
        IRequest EndTestScreen(string sn, Action<ResultInfo<object>> onSucess, Action<ResultInfo<object>> onError, object obj = null);
        /// <summary>
        /// 设置窗口
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        IRequest SetWindow(string sn, WindowSettingInfo info, Action<ResultInfo<object>> onSucess, Action<ResultInfo<object>> onError, object obj = null);
        /// <summary>
        /// 设置渐变色
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        IRequest SetGradientColor(string sn, GradientColorInfo info, Action<ResultInfo<object>> onSucess, Action<ResultInfo<object>> onError, object obj = null);
        /// <summary>
        /// 设置网格色
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        IRequest SetGridColor(string sn, GridColorInfo info, Action<ResultInfo<object>> onSucess, Action<ResultInfo<object>> onError, object obj = null);
        /// <summary>
        /// 设置坐标
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        IRequest SetLocation(string sn, LocationInfo info, Action<ResultInfo<object>> onSucess, Action<ResultInfo<object>> onError, object obj = null);
        /// <summary>
        /// 设置纯色
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        IRequest SetSolidColor(string sn, SolidColorInfo info, Action<ResultInfo<object>> onSucess, Action<ResultInfo<object>> onError, object obj = null);
    }
}
