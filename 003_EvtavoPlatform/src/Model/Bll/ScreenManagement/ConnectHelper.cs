/*
 * Connects to a remote screen's business channel and reports the outcome through one callback.
 * ConnectBiz stores the caller's callback, assigns three handlers on the shared main business
 * session manager, then starts a connect using the screen's serial number, IP, business port and
 * privacy flag. The success and error handlers pass a CommonSetResult keyed by serial number to
 * that callback, while a disconnect marks the stored screen offline. The handlers are assigned
 * rather than added, so a later ConnectBiz call replaces them.
 */
using log4net;
using Evtavo.Platform.BLL.Screen;
using Evtavo.Platform.DAL.Player.Access.Session;
using Evtavo.Platform.Enums;
using Evtavo.Platform.Global;
using Evtavo.Platform.Helper;
using Evtavo.Public.Net.Common;
using Evtavo.Public.Net.Tcp;
using System;
using Evtavo.Platform.Log.LogForNet;
using Evtavo.Platform.Model.Data;

namespace Evtavo.Platform.Model.Bll.ScreenManagement
{
    /// <summary>
    /// 连接远程屏幕
    /// </summary>
    public class ConnectHelper
    {
        /// <summary>
        /// Overwritten by every ConnectBiz call, so only the latest caller's callback receives
        /// results.
        /// </summary>
        private Action<CommonSetResult> _result = null;

        /// <summary>
        /// 连接远程屏幕
        /// </summary>
        /// <param name="model">屏幕</param>
        public void ConnectBiz(ScreenProtoModel model, Action<CommonSetResult> result)
        {
            // Set before the connect starts so that any handler firing afterwards finds the
            // callback.
            _result = result;
            //业务相关
            SessionGroupManager.Instance.MainBusinessSessionManager.DidConnected = new Action<string, ConnectionInfo>(OnBizConnected);
            SessionGroupManager.Instance.MainBusinessSessionManager.DidDisconnected = new Action<string, ConnectionInfo>(OnBizDisconnected);
            SessionGroupManager.Instance.MainBusinessSessionManager.DidError = new Action<string, ConnectionInfo, DetailDescription>(OnBizConnectError);
            SessionGroupManager.Instance.MainBusinessSessionManager.ConnectAsync(model.Sn, new ConnectionInfo(model.Ip, model.BusinessPort, null), model.IsPrivacy);
        }

        /// <summary>
        /// 业务通道连接成功回调
        /// </summary>
        /// <param name="sn"></param>
        private void OnBizConnected(string sn, ConnectionInfo arg2)
        {
            FileManager.WriteToLog(sn + " OnBizConnected");
            _result?.Invoke(new CommonSetResult(sn) { IsSuccess = true });
        }

        /// <summary>
        /// 业务通道连接失败回调
        /// </summary>
        /// <param name="sn"></param>
        private void OnBizConnectError(string sn, ConnectionInfo arg2, DetailDescription description)
        {
            LogHelper.log.Info("SN:" + sn + ",业务通道TCP连接失败,原因:" + description.Message);
            // Unlike the success path, IsSuccess is not set here; the failure reason travels in
            // Description.
            _result?.Invoke(new CommonSetResult(sn) { Description = description.Message });
        }

        /// <summary>
        /// 业务通道断开回调
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="arg2"></param>
        private void OnBizDisconnected(string sn, ConnectionInfo arg2)
        {
            ScreenProtoModel ScreenProto = ScreenProtoStore.GetInstance().GetScreen(sn);
            // Disconnects for serial numbers not in the store are ignored, and _result is not
            // invoked.
            if (ScreenProto != null)
            {
                ScreenProtoStore.GetInstance().ChangeScreenState(ScreenProto, ScreenStateEnum.OFFLINE, true);
            }
        }
    }
}
