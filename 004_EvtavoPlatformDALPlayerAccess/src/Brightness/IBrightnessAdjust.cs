namespace Evtavo.Platform.DAL.Player.Access.Brightness
{
    using Evtavo.Platform.DAL.Player.Access.Common;
    using Evtavo.Public.Net.Tcp;
    using System;

    /// <summary>
    /// No access modifier, so this interface is internal to its assembly.
    /// </summary>
    interface IBrightnessAdjust
    {
        /// <summary>
        /// 获取屏幕亮度
        /// </summary>
        /// <returns></returns>
        IRequest GetScreenBrightness(string sn, Action<ResultInfo<BrightRadio>> onSuccess,
            Action<ResultInfo<object>> onError, object obj = null);

        /// <summary>
        /// 设置屏幕亮度
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="radio"></param>
        /// <param name="onSuccess"></param>
        /// <param name="onError"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        IRequest SetScreenBrightness(string sn, float radio, Action<ResultInfo<object>> onSuccess,
            Action<ResultInfo<object>> onError, object obj = null);

        /// <summary>
        /// 获取调节策略
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="onSucess"></param>
        /// <param name="onError"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        IRequest GetAdjustSolution(string sn, Action<ResultInfo<BrightSolution>> onSucess,
            Action<ResultInfo<object>> onError, object obj = null);

        /// <summary>
        /// 设置调节策略
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="policy"></param>
        /// <param name="onSuccess"></param>
        /// <param name="onError"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        IRequest SetAdjustSolution(string sn, BrightSolution policy, Action<ResultInfo<object>> onSuccess,
            Action<ResultInfo<object>> onError, object obj = null);

        /// <summary>
        /// 设置屏幕亮度模式
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="model"></param>
        /// <param name="onSucess"></param>
        /// <param name="onError"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        IRequest SetModel(string sn, BrightnessModel model, Action<ResultInfo<object>> onSucess, Action<ResultInfo<object>> onError, object obj = null);

        /// <summary>
        /// 获取屏幕亮度模式
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="onSucess"></param>
        /// <param name="onError"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        IRequest GetModel(string sn, Action<ResultInfo<BrightnessModel>> onSucess, Action<ResultInfo<object>> onError, object obj = null);

         /// <summary>
         /// 获取环境亮度
         /// </summary>
         /// <param name="sn"></param>
         /// <param name="onSuccess"></param>
         /// <param name="onError"></param>
         /// <param name="obj"></param>
         /// <returns></returns>
        IRequest GetEnvironmentBrightness(string sn, Action<ResultInfo<EnvironmentBrightness>> onSuccess, 
            Action<ResultInfo<object>> onError, object obj = null);
    }
}
