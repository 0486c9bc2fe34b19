namespace Evtavo.Platform.DAL.Player.Access.ScreenPower
{
	using Evtavo.Platform.DAL.Player.Access.Common;
	using Evtavo.Public.Net.Tcp;

	using System;
    /// <summary>
    /// 屏幕状态功能
    /// </summary>
    interface IScreenPower
    {

        /// <summary>
        /// 设置定时关机模式的定时开关时间。
        /// </summary>
        /// <param name="state">屏定时开关机信息。</param>
        /// <param name="onSucess">操作成功触发调用的委托。</param>
        /// <param name="onError">操作失败触发调用的委托。</param>
        /// <returns>请求对象</returns>
        IRequest SetTimingScreenState(string sn, TimingScreenState state, Action<ResultInfo<object>> onSucess, Action<ResultInfo<object>> onError, object obj = null);
        /// <summary>
        /// 读取定时开关机模式的定时开关时间。
        /// </summary>
        /// <param name="onSucess">操作成功触发调用的委托。</param>
        /// <param name="onError">操作失败触发调用的委托。</param>
        /// <returns>请求对象</returns>
        IRequest GetTimingScreenState(string sn, Action<ResultInfo<TimingScreenState>> onSucess, Action<ResultInfo<object>> onError, object obj = null);
        /// <summary>
        /// 设置手动模式下的开关机状态。
        /// </summary>
        /// <param name="state">屏幕开关机状态信息。</param>
        /// <param name="onSucess">操作成功触发调用的委托。</param>
        /// <param name="onError">操作失败触发调用的委托。</param>
        /// <returns>请求对象</returns>
        IRequest SetManualScreenState(string sn, ScreenState state, Action<ResultInfo<object>> onSucess, Action<ResultInfo<object>> onError, object obj = null);
        /// <summary>
        /// 读取手动模式下的开关机状态。
        /// </summary>
        /// <param name="onSucess">操作成功触发调用的委托。</param>
        /// <param name="onError">操作失败触发调用的委托。</param>
        /// <returns>请求对象</returns>
        IRequest GetManualScreenState(string sn, Action<ResultInfo<string>> onSucess, Action<ResultInfo<object>> onError, object obj = null);
        /// <summary>
        /// 设置屏幕开关机模式。
        /// </summary>
        /// <param name="model">开关机启动模式枚举。</param>
        /// <param name="onSucess">操作成功触发调用的委托。</param>
        /// <param name="onError">操作失败触发调用的委托。</param>
        /// <returns>请求对象</returns>
        IRequest SetModel(string sn, ScreenModels model, Action<ResultInfo<object>> onSucess, Action<ResultInfo<object>> onError, object obj = null);
        /// <summary>
        /// 读取当前屏幕开关机模式。
        /// </summary>
        /// <param name="onSucess">操作成功触发调用的委托。</param>
        /// <param name="onError">操作失败触发调用的委托。</param>
        /// <returns>请求对象</returns>
        IRequest GetModel(string sn, Action<ResultInfo<ScreenModels>> onSucess, Action<ResultInfo<object>> onError, object obj = null);
    }
}
