/*
 * Reads and writes power-on/off schedules on screens by calling AdvanceFeatureManager
 * asynchronously and turning its callbacks into synchronous results. Each call looks up the
 * screen's IP, HTTPS port and token in ScreenProtoStore by serial number, starts the request, then
 * polls a local flag that the callbacks change from 0. The batch overload sends requests only to
 * logged-in screens, records logged-out and offline ones at once, and marks any screen that
 * neither succeeded nor failed as timed out.
 */
using Evtavo.Platform.DAL.Player.Access.AdvancedFeature;
using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Platform.Global;
using Evtavo.Platform.Helper;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using Evtavo.Platform.BLL.Screen;
using Evtavo.Platform.DAL.Player.Access.Network;
using Evtavo.Platform.Enums;

namespace Evtavo.Platform.BLL.ScreenControl
{
    public class PowerOnOffBLL
    {
        /// <summary>
        /// One AdvanceFeatureManager is created per PowerOnOffBLL and shared by all calls made on
        /// it.
        /// </summary>
        AdvanceFeatureManager afm;
        #region 单例
        static PowerOnOffBLL _instance;
        public PowerOnOffBLL()
        {
            afm = new AdvanceFeatureManager();
        }
        public static PowerOnOffBLL GetInstance(string tableName = null)
        {
            if (_instance == null)
            {
                _instance = new PowerOnOffBLL();
            }
            return _instance;
        }
        #endregion

        /// <summary>
        /// 回读开机关机策略。
        /// </summary>
        /// <param name="sn">屏序列号.</param>
        /// <param name="powerOnOffList">回读的策略列表.</param>
        public int ReadBack(string sn, ref ObservableCollection<AdvanceFeatureManager.PowerOnOffData> powerOnOffList)
        {
            // Results are collected in a local collection and copied to the ref parameter only
            // after the callback has finished, so on timeout the caller's collection is left
            // untouched.
            ObservableCollection<AdvanceFeatureManager.PowerOnOffData> resList = new ObservableCollection<AdvanceFeatureManager.PowerOnOffData>();
            // 0 means still waiting, 1 success, and -1 failure or a reply with no payload; the
            // callbacks set it and the loop below reads it.
            int GetPowerOnOffFlag = 0;
            var screen = ScreenProtoStore.GetInstance().GetScreen(sn);
            afm.GetPowerOnOff(sn,
                (res) =>
                {
                    if (res.t == null)
                    {
                        GetPowerOnOffFlag = -1;
                    }
                    else
                    {
                        resList.Clear();
                        foreach (var data in res.t.policyList)
                        {
                            resList.Add(data);
                        }
                        GetPowerOnOffFlag = 1;
                    }
                },
                (res) =>
                {
                    GetPowerOnOffFlag = -1;
                },
                null, screen.Ip, screen.TerminalEntrancePortHttps, screen.token);
            // Polls at most AsynchronousWaitingTimes times, sleeping AsynchronousWaitingStep
            // before each check, so the wait is about their product; with 10 and 500 that would be
            // roughly five seconds before -2 is returned. Even an instant reply costs one step.
            for (int i = 0; i < GlobalVariable.AsynchronousWaitingTimes; i++)
            {
                Thread.Sleep(GlobalVariable.AsynchronousWaitingStep);
                if (GetPowerOnOffFlag != 0)
                {
                    powerOnOffList = resList;
                    return GetPowerOnOffFlag;
                }
            }
            return -2;
        }

        /// <summary>
        /// 设置开机关机策略。
        /// </summary>
        /// <param name="sn">屏序列号.</param>
        /// <param name="powerOnOffInfo">设置信息.</param>
        public int SetPowerOnOff(string sn, AdvanceFeatureManager.PowerOnOffInfo powerOnOffInfo)
        {
            // Uses the same flag scheme as ReadBack, but a timeout also returns -1, so callers
            // cannot tell a timeout from a reported failure here.
            int GetPowerOnOffFlag = 0;
            var screen = ScreenProtoStore.GetInstance().GetScreen(sn);
            afm.SetPowerOnOff(sn,
                powerOnOffInfo,
                (res) =>
                {
                    GetPowerOnOffFlag = 1;
                },
                (res) =>
                {
                    GetPowerOnOffFlag = -1;
                },
                null, screen.Ip, screen.TerminalEntrancePortHttps, screen.token);
            for (int i = 0; i < GlobalVariable.AsynchronousWaitingTimes; i++)
            {
                Thread.Sleep(GlobalVariable.AsynchronousWaitingStep);
                if (GetPowerOnOffFlag != 0)
                {
                    return GetPowerOnOffFlag;
                }
            }
            return -1;
        }

        /// <summary>
        /// 设置每个开机关机策略。
        /// </summary>
        /// <param name="screenList">屏列表.</param>
        /// <param name="powerOnOffInfo">设置信息.</param>
        public List<ViPlex.Express.Views.ViewModel.Model.ScreenSetResult> SetPowerOnOff(
            List<ScreenProtoModel> screenList,
            AdvanceFeatureManager.PowerOnOffInfo powerOnOffInfo)
        {
            List<ViPlex.Express.Views.ViewModel.Model.ScreenSetResult> SnList = new List<ViPlex.Express.Views.ViewModel.Model.ScreenSetResult>();
            List<string> SuccessSnList = new List<string>();
            // Counts successful replies only; an error reply adds a result entry instead of
            // incrementing it.
            int flag = 0;
            //对于屏幕状态为正常屏的操作。
            foreach (ScreenProtoModel item in screenList.Where(x => x.State == ScreenStateEnum.LOGIN))
            {
                afm.SetPowerOnOff(item.Sn,
                    powerOnOffInfo,
                    (res) =>
                    {
                        flag++;
                        SuccessSnList.Add(item.Sn);
                    },
                    (res) =>
                    {
                        SnList.Add(new ViPlex.Express.Views.ViewModel.Model.ScreenSetResult
                        {
                            State = item.State,
                            Name = item.Alias,
                            Ip = item.Ip,
                            Reason = ErrorCodeConvertToInfo.GetInfo(res.ErrorCode),
                            Sn = item.Sn,
                        });
                    },
                    null, item.Ip, item.TerminalEntrancePortHttps, item.token);
            }
            //屏退出登录。
            foreach (ScreenProtoModel item in screenList.Where(x => x.State == ScreenStateEnum.LOGOUT))
            {
                SnList.Add(new ViPlex.Express.Views.ViewModel.Model.ScreenSetResult
                {
                    State = item.State,
                    Name = item.Alias,
                    Ip = item.Ip,
                    Reason = ResourceDictionaryManager.GetResource("ErrorInfo_TerminalLogout"),
                    Sn = item.Sn,
                });
            }
            //屏幕离线。
            foreach (ScreenProtoModel item in screenList.Where(x => x.State == ScreenStateEnum.OFFLINE))
            {
                SnList.Add(new ViPlex.Express.Views.ViewModel.Model.ScreenSetResult
                {
                    State = item.State,
                    Name = item.Alias,
                    Ip = item.Ip,
                    Reason = ResourceDictionaryManager.GetResource("ErrorInfo_TerminalOffline"),
                    Sn = item.Sn,
                });
            }
            // The target passed to WaitForSomeFlag is the whole list, including logged-out and
            // offline screens that never increment flag; a true result returns null instead of a
            // result list.
            if (WaitForFlag.WaitForSomeFlag(screenList.Count, ref flag))
            {
                return null;
            }
            else
            {//将没有检测过的加入。
                // Any screen missing from both lists gets a timeout entry. Example: A is logged in
                // and answered, B is logged in but silent, C is offline; SnList already holds C, B
                // is added here as timed out, and A stays out, so successes never appear in the
                // result.
                foreach (var item in screenList)
                {
                    if (SuccessSnList.FirstOrDefault(x => x == item.Sn) == null)
                    {
                        if (SnList.FirstOrDefault(x => x.Sn == item.Sn) == null)
                        {
                            SnList.Add(new ViPlex.Express.Views.ViewModel.Model.ScreenSetResult
                            {
                                State = item.State,
                                Name = item.Alias,
                                Ip = item.Ip,
                                Reason = ErrorCodeConvertToInfo.GetInfo((int)ErrorCodeEnum.TimeOut),
                                Sn = item.Sn,
                            });
                        }
                    }
                }
                return SnList;
            }
        }
    }
}
