namespace Evtavo.Platform.DAL.Player.Access.ScreenProperties
{
	using System;
    using System.Collections.Generic;

	using Evtavo.Platform.DAL.Player.Access.Common;
	using Evtavo.Public.Net.Tcp;

    /// <summary>
    /// 屏幕属性功能
    /// </summary>
    interface IScreenProperties
    {
        /// <summary>
        /// 修改屏幕用户信息
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="userInfo"></param>
        /// <param name="onSuccess"></param>
        /// <param name="onError"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        IRequest ModifyScreenUserInfo(string sn, ScreenUserInfo userInfo, Action<ResultInfo<object>> onSuccess, Action<ResultInfo<object>> onError, object obj = null);

        /// <summary>
        /// 获取屏用户信息
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="onSucess"></param>
        /// <param name="onError"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        IRequest GetScreenUserInfo(string sn, Action<ResultInfo<ScreenUserInfo>> onSucess, Action<ResultInfo<object>> onError, object obj = null);
        /// <summary>
        /// 修改屏幕密码
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="userName"></param>
        /// <param name="oldPassword"></param>
        /// <param name="newpassword"></param>
        /// <param name="onSucess"></param>
        /// <param name="onError"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        IRequest ModifyScreenPassword(string sn, string userName, string oldPassword, string newpassword, Action<ResultInfo<object>> onSucess, Action<ResultInfo<object>> onError, object obj = null);
        /// <summary>
        /// 设置色温
        /// </summary>
        /// <param name="colorTemp"></param>
        /// <param name="onSuccess"></param>
        /// <param name="onError"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        IRequest SetColorTemperature(string sn, int colorTemp, Action<ResultInfo<object>> onSuccess, Action<ResultInfo<object>> onError, object obj = null);
        /// <summary>
        /// 获取色温
        /// </summary>
        /// <param name="onSuccess"></param>
        /// <param name="onError"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        IRequest GetColorTemperature(string sn, Action<ResultInfo<ModelColorTemperature>> onSuccess, Action<ResultInfo<object>> onError, object obj = null);
        /// <summary>
        /// 设置LED屏幕配置
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="configuration"></param>
        /// <param name="ouSuccess"></param>
        /// <param name="onError"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        IRequest SetLedScreenConfiguration(string sn, LEDScreenConfiguration configuration, Action<ResultInfo<object>> ouSuccess, Action<ResultInfo<object>> onError, object obj = null);
        /// <summary>
        /// 获取LED屏幕配置
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="onSuccess"></param>
        /// <param name="onError"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        IRequest GetLedScreenConfiguration(string sn, Action<ResultInfo<LEDScreenConfiguration>> onSuccess, Action<ResultInfo<object>> onError, object obj = null);

        /// <summary>
        /// 获取支持的LED模组
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="onSuccess"></param>
        /// <param name="onError"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        IRequest GetSupportedLEDModels(string sn, Action<ResultInfo<List<LEDModelDescription>>> onSuccess, Action<ResultInfo<object>> onError, object obj = null);
        /// <summary>
        /// 添加LED模组信息
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="modelList"></param>
        /// <param name="onSuccess"></param>
        /// <param name="onError"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        IRequest AddSupportedLEDModels(string sn, List<LEDModelDescription> modelList, Action<ResultInfo<object>> onSuccess, Action<ResultInfo<object>> onError, object obj = null);
        /// <summary>
        /// 删除LED模组信息
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="names"></param>
        /// <param name="onSuccess"></param>
        /// <param name="onError"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        IRequest DeleteSupportedLEDModelsByNames(string sn, string[] names, Action<ResultInfo<object>> onSuccess, Action<ResultInfo<object>> onError, object obj);
        /// <summary>
        /// 获取LED模组温度。
        /// </summary>
        /// <returns>请求对象</returns>
        IRequest GetLEDModelTemperatures(string sn, Action<ResultInfo<List<ModelTemperatureDescription>>> onSuccess, Action<ResultInfo<object>> onError, object obj = null);

        /// <summary>
        /// Unlike most calls here obj has no default, so callers must always pass it, even as null.
        /// </summary>
        IRequest AcceptCardFileScreenConfig(string sn, string fileName, Action<ResultInfo<object>> onSuccess, Action<ResultInfo<object>> onError, object obj);
    }
}
