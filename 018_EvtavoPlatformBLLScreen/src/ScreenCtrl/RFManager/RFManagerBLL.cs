/*
 * Business layer for a screen's LoRa/RF settings and licence data. To read or write the RF config,
 * it builds a RequestData holding one LORA_SYNC task and resolves the screen by serial number
 * through ScreenProtoStore. It then sends the request over CommandHttp to the screen's IP, HTTPS
 * entrance port and token. Writes report through one stored callback, which the two private
 * handlers call with true or false; reads pass their callbacks straight through. Authorization,
 * hardware and licence calls are forwarded unchanged to an RFManage instance.
 */
using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Platform.DAL.Player.Access.RF;
using Evtavo.Platform.DAL.Player.Access.Session;
using Evtavo.Platform.DAL.Player.Access.TaskArray;
using TaskItem = Evtavo.Platform.DAL.Player.Access.Session.TaskItem;

using System;

namespace Evtavo.Platform.BLL.Screen.ScreenCtrl.RFManager
{
    public class RFManagerBLL
    {
        /// <summary>
        /// Rebuilt on every set or get call, so it only ever holds the most recent request.
        /// </summary>
        private RequestData _requestData;
        /// <summary>
        /// 设置rf的回调属性
        /// </summary>
        private Action<bool,ResultInfo<RequestData>> _onSetResult;
        /// <summary>
        /// rf管理类
        /// </summary>
        private RFManage _rfManage = new RFManage();
        /// <summary>
        /// rf信息模型
        /// </summary>
        private RFManageInfo _rfManageInfo=new RFManageInfo();
        /// <summary>
        /// 设置rf信息
        /// </summary>
        /// <param name="sn">屏幕id</param>
        /// <param name="rfManageInfo">rf的模型数据</param>
        /// <param name="onSetResult">回调返回设置信息</param>
        public void SetRFInfo(string sn, RFManageInfo rfManageInfo,Action<bool,ResultInfo<RequestData>> onSetResult)
        {
            // The callback is kept in a field rather than passed along. If SetRFInfo is called
            // again before the first reply arrives, both replies go to the newer callback.
            _onSetResult = onSetResult;
            _requestData = new RequestData();
            // UpdateConfig carries the caller's rfManageInfo as the task data.
            _requestData.TaskArray.Add(new TaskItem() { Type = "LORA_SYNC",Action=(byte)SyncAction.UpdateConfig,Data=rfManageInfo });
            ScreenProtoModel model = ScreenProtoStore.GetInstance().GetScreen(sn);
            CommandHttp.SendCommonPack_Set(model.Sn, _requestData, onSetSuccess, onSetError, "/terminal/core/v1/lora/sync/config", model.Ip, model.TerminalEntrancePortHttps, model.token);
        }
        #region 回调接口注册
        /// <summary>
        /// 返回失败
        /// </summary>
        private void onSetError(ResultInfo<RequestData> obj)
        {
            // With no stored callback, the result is dropped.
            if (_onSetResult != null)
                _onSetResult.Invoke(false, obj);
        }
        /// <summary>
        /// 获取返回成功消息
        /// </summary>

        private void onSetSuccess(ResultInfo<RequestData> obj)
        {
            if (_onSetResult != null)
                _onSetResult.Invoke(true, obj);
        }
        #endregion
        /// <summary>
        /// 获取RF设置信息
        /// </summary>
        /// <param name="sn">屏幕序列号</param>
        public void GetRFInfo(string sn,Action<ResultInfo<RequestData>> onGetSuccess, Action<ResultInfo<RequestData>> onGetError)
        {
            _requestData = new RequestData();
            // GetConfig with null Data asks for the current config. It uses the same endpoint path
            // as SetRFInfo but goes through the Get send variant.
            _requestData.TaskArray.Add(new TaskItem() { Type = "LORA_SYNC", Action = (byte)SyncAction.GetConfig, Data = null });
            ScreenProtoModel model = ScreenProtoStore.GetInstance().GetScreen(sn);
            CommandHttp.SendCommonPack_Get(model.Sn, _requestData, onGetSuccess, onGetError,"/terminal/core/v1/lora/sync/config", model.Ip, model.TerminalEntrancePortHttps, model.token);
        }
        /// <summary>
        /// 获取授权信息文件
        /// </summary>
        public void GetAuthorizationInfo(string sn,Action<AuthorizationManageInfo> onGetSuccess, Action<ResultInfo<object>> onGetError)
        {
            _rfManage.GetAuthorizationInfo(sn, onGetSuccess, onGetError);
        }
        /// <summary>
        ///  获取设备信息(可以用于检测连接是否可用)
        /// </summary>
        public void GetHardware(string sn, Action<HardwareInfo> onGetSuccess, Action<ResultInfo<object>> onGetError)
        {
            _rfManage.GetHardware(sn, onGetSuccess, onGetError);
        }
        /// <summary>
        /// 更新授权证书
        /// </summary>
        public void DeliveringAuthorizationInfo(LicenceInfo data,string sn, Action<HardwareInfo> onGetSuccess, Action<ResultInfo<object>> onGetError)
        {
            _rfManage.DeliveringAuthorizationInfo(data,sn ,onGetSuccess, onGetError);
        }
    }
}
