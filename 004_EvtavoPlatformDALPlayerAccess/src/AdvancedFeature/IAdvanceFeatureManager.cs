using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Public.Net.Tcp;
using System;
using System.Collections.Generic;
using Evtavo.Platform.DAL.Player.Access.Care;

namespace Evtavo.Platform.DAL.Player.Access.AdvancedFeature
{
    /// <summary>
    /// Every call takes the terminal serial number and returns an IRequest; the outcome arrives
    /// only through onSucess or onError, never as a return value.
    /// </summary>
    public interface IAdvanceFeatureManager
    {

        /// <summary>
        /// 获取设备USB存储状态
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="onSucess"></param>
        /// <param name="onError"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        IRequest GetUSBState(string sn,Action<ResultInfo<USBState>> onSucess,
           Action<ResultInfo<object>> onError, object obj = null);

        /// <summary>
        /// 设置USB 存储状态
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="enable"></param>
        /// <param name="onSucess"></param>
        /// <param name="onError"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        IRequest SetUSBState(string sn, bool enable, Action<ResultInfo<object>> onSucess,
            Action<ResultInfo<object>> onError, object obj = null);


        /// <summary>
        /// 获取终端输出状态
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="onSucess"></param>
        /// <param name="onError"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        IRequest GetOutputState(string sn, Action<ResultInfo<TerminalOutputState>> onSucess,
            Action<ResultInfo<object>> onError, object obj = null);


        /// <summary>
        /// 设置设备输出状态
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="state"></param>
        /// <param name="onSucess"></param>
        /// <param name="onError"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        IRequest SetOutputState(string sn, OutputState state, Action<ResultInfo<object>> onSucess
            ,Action<ResultInfo<object>> onError,object obj=null);



        /// <summary>
        /// 清空存储盘数据
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="onSucess"></param>
        /// <param name="onError"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        IRequest ClearAllMedia(string sn, Action<ResultInfo<object>> onSucess
           , Action<ResultInfo<object>> onError, object obj = null);

        /// <summary>
        /// 重启
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="reason"></param>
        /// <param name="onSucess"></param>
        /// <param name="onError"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        IRequest Reset(string sn,string reason, Action<ResultInfo<object>> onSucess
            , Action<ResultInfo<object>> onError, object obj = null);

        /// <summary>
        /// 获取播放器分辨率
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="models"></param>
        /// <param name="onSucess"></param>
        /// <param name="onError"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        IRequest GetResolution(string sn, DisPlayModels models,
            Action<ResultInfo<string>> onSucess, Action<ResultInfo<object>> onError, object obj = null);

        /// <summary>
        /// 设置播放器分辨率
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="resolutionData"></param>
        /// <param name="onSucess"></param>
        /// <param name="onError"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        IRequest SetResolution(string sn, ResulutionData resolutionData,
            Action<ResultInfo<object>> onSucess, Action<ResultInfo<object>> onError, object obj = null);

        /// <summary>
        /// 获取播放器支持的分辨率
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="model"></param>
        /// <param name="onSucess"></param>
        /// <param name="onError"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        IRequest GetSupportedResolution(string sn, DisPlayModels model, Action<ResultInfo<System.Collections.Generic.List<string>>> onSucess,
            Action<ResultInfo<object>> onError, object obj = null);

        /// <summary>
        /// 播放器重启命令
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="parameter"></param>
        /// <param name="onSucess"></param>
        /// <param name="onError"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        IRequest Reboot(string sn, RebootPatameter parameter, Action<ResultInfo<object>> onSucess,
            Action<ResultInfo<object>> onError, object obj = null);
    }
}
