/*
 * Turns the advanced-feature manager's callback-based reboot requests into blocking calls. The
 * calls read back a screen's scheduled reboot conditions, set a reboot schedule on one or many
 * screens, and reboot screens at once. Each single-screen method starts a request whose success or
 * error callback writes a local flag. It then polls that flag, sleeping
 * GlobalVariable.AsynchronousWaitingStep up to AsynchronousWaitingTimes times, so the caller
 * blocks until an answer arrives or the window runs out. The list-reboot methods run Reboot in
 * parallel and gather the serials that failed. GetInstance hands out one shared instance created
 * on first use.
 */
using Evtavo.Platform.BLL.Screen;
using Evtavo.Platform.DAL.Player.Access.AdvancedFeature;
using Evtavo.Platform.Global;
using Evtavo.ViPlex.Express.Views.ViewModel.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using Evtavo.Platform.Helper;
using Evtavo.Platform.Enums;
using Evtavo.Platform.DAL.Player.Access.Session;

namespace Evtavo.Platform.Source.Bll.ScreenControl
{
    public class RebootBLL
    {
        /// <summary>
        /// Every device request made by this class goes through this one manager.
        /// </summary>
        private AdvanceFeatureManager afm;
        private static RebootBLL _instance;
        
        public RebootBLL()
        {
            afm = new AdvanceFeatureManager();
           
        }
        public static RebootBLL GetInstance(string tableName = null)
        {
            // Lazy creation on the first call; later calls return the same object.
            if (_instance == null)
            {
                _instance = new RebootBLL();

            }
            return _instance;
        }

        /// <summary>
        /// Returns 1 when the reply carried data, -1 when the reply had no payload or the error
        /// callback fired, and -2 when nothing arrived in time. conList is replaced on 1 or -1
        /// (with an empty list on -1) and left untouched on -2.
        /// </summary>
        public int ReadBack(ScreenProtoModel scModel, ref System.Collections.ObjectModel.ObservableCollection<AdvanceFeatureManager.Corn> conList)
        {
            System.Collections.ObjectModel.ObservableCollection<AdvanceFeatureManager.Corn> resList = new System.Collections.ObjectModel.ObservableCollection<AdvanceFeatureManager.Corn>();
            // 0 means still waiting; the callbacks move it to 1 or -1, which ends the polling
            // loop.
            int GetRebootFlag = 0;
            afm.GetReboot(scModel.Sn, (res) =>
            {
                if (res.t == null)
                    GetRebootFlag = -1;
                else
                {
                    // Cleared first so only the latest reply's conditions end up in the result.
                    resList.Clear();
                    foreach (AdvanceFeatureManager.Corn d in res.t?.conditions)
                        resList.Add(d);

                    GetRebootFlag = 1;

                }
            }, (res) =>
            {
                GetRebootFlag = -1;
            }, scModel.Ip, scModel.TerminalEntrancePortHttps, scModel.token, null);
            // Caps the wait at Times × Step; for example, 20 tries of 100 ms give up after about 2
            // seconds.
            for (int j = 0; j < GlobalVariable.AsynchronousWaitingTimes; j++)
            {
                System.Threading.Thread.Sleep(GlobalVariable.AsynchronousWaitingStep);
                if (GetRebootFlag != 0)
                {
                    conList = resList;
                    return GetRebootFlag;
                }
            }
            return -2;
        }

        /// <summary>
        /// Returns 1 on success and -1 on an error callback or a timeout, so unlike ReadBack a
        /// timeout is not told apart from a device error.
        /// </summary>
        public int SetReboot(ScreenProtoModel scModel, AdvanceFeatureManager.RebootData rd)
        {
            int GetRebootFlag = 0;
            afm.SetReboot(scModel.Sn, rd, res =>
            {
                GetRebootFlag = 1;
            }, (res) =>
            {
                GetRebootFlag = -1;
            }, scModel.Ip, scModel.TerminalEntrancePortHttps, scModel.token, null);
            for (int j = 0; j < GlobalVariable.AsynchronousWaitingTimes; j++)
            {
                System.Threading.Thread.Sleep(GlobalVariable.AsynchronousWaitingStep);
                if (GetRebootFlag != 0)
                {
                    return GetRebootFlag;
                }
            }
            return -1;
        }
        /// <summary>
        /// Only LOGIN screens get a request; LOGOUT and OFFLINE screens get a failure row with a
        /// localized reason right away, and screens in any other state get no row here.
        /// </summary>
        public List<ScreenSetResult> SetReboot(List<ScreenProtoModel> screenList, AdvanceFeatureManager.RebootData rd)
        {
            List<ScreenSetResult> SnList = new List<ScreenSetResult>();
            List<string> SuccessSnList = new List<string>();
            int flag = 0;
            foreach (var item in screenList.Where(x => x.State == ScreenStateEnum.LOGIN))
            {
                afm.SetReboot(item.Sn, rd, res =>
                {
                    // Counts successful replies; WaitForSomeFlag is given this counter and the
                    // full list count, including screens that were never sent a request.
                    flag++;
                    SuccessSnList.Add(item.Sn);
                }, res =>
                {
                    SnList.Add(new ScreenSetResult { State = item.State, Name = item.Alias, Ip = item.Ip, Reason = ErrorCodeConvertToInfo.GetInfo(res.ErrorCode), Sn = item.Sn });
                }, item.Ip, item.TerminalEntrancePortHttps, item.token, null);
            }

            foreach (var item in screenList.Where(x => x.State == ScreenStateEnum.LOGOUT))
            {
                SnList.Add(new ScreenSetResult { State = item.State, Name = item.Alias, Ip = item.Ip, Reason = ResourceDictionaryManager.GetResource("ErrorInfo_TerminalLogout"), Sn = item.Sn });
            }
            foreach (var item in screenList.Where(x => x.State == ScreenStateEnum.OFFLINE))
            {
                SnList.Add(new ScreenSetResult { State = item.State, Name = item.Alias, Ip = item.Ip, Reason = ResourceDictionaryManager.GetResource("ErrorInfo_TerminalOffline"), Sn = item.Sn });
            }

            if (WaitForFlag.WaitForSomeFlag(screenList.Count, ref flag))
            {
                // A true result from WaitForSomeFlag gives null instead of a failure list.
                return null;
            }
            else
            {
                foreach (var item in screenList)
                {
                    // Any screen that neither succeeded nor already has a row gets one with error
                    // code 4, such as a logged-in screen whose request has not yet answered.
                    if (SuccessSnList.FirstOrDefault(x => x == item.Sn) == null)
                    {
                        if (SnList.FirstOrDefault(x => x.Sn == item.Sn) == null)
                            SnList.Add(new ScreenSetResult { State = item.State, Name = item.Alias, Ip = item.Ip, Reason = ErrorCodeConvertToInfo.GetInfo(4), Sn = item.Sn });
                    }

                }
                return SnList;
            }
        }
        /// <summary>
        /// Returns null on success and also on timeout, and returns the serial itself only when the
        /// error callback fires; the loop ends early only in that error case.
        /// </summary>
        public string Reboot(string sn)
        {
            
            RebootPatameter rp = new RebootPatameter()
            {
                ExecutionType = DAL.Player.Access.Upgrade.ExecutionType.IMMEDIATELY,
                Source = new DAL.Player.Access.Upgrade.TaskSource() { Type = DAL.Player.Access.Upgrade.PlantformType.WinViplex, TerminalType = DAL.Player.Access.Upgrade.Terminal.WirelessCard },
                RebootReason = "User Restart"
            };
            string GetRebootFlag = null;
            // The screen must already be in ScreenProtoStore under this serial, since its address,
            // port and token are read from it.
            ScreenProtoModel scModel = ScreenProtoStore.GetInstance().GetScreen(sn);
            afm.Reboot(scModel.Sn, rp, (res) =>
            {
                GetRebootFlag = null;
                // After a successful reboot request both session managers drop their sessions for
                // this serial.
                SessionGroupManager.Instance.MainBusinessSessionManager.Close(sn);
                SessionGroupManager.Instance.SyssetSessionManager.Close(sn);
            }, (res) =>
             {
                 GetRebootFlag = sn;
             }, scModel.Ip, scModel.TerminalEntrancePortHttps, scModel.token, null);
            for (int j = 0; j < GlobalVariable.AsynchronousWaitingTimes; j++)
            {
                System.Threading.Thread.Sleep(GlobalVariable.AsynchronousWaitingStep);
                if (GetRebootFlag != null)
                {
                    return GetRebootFlag;
                }
            }
            return null;
        }
        /// <summary>
        /// Reboots each serial in parallel and returns the serials whose Reboot call reported an
        /// error; the optional callback runs once per serial on a worker thread after its attempt.
        /// </summary>
        public List<string> RebootList(List<string> snList, Action<string> snCallBack = null)
        {
            List<string> ErrorSnList = new List<string>();
            System.Threading.Tasks.Parallel.ForEach(snList, (sn) =>
           {
               String flag = Reboot(sn);
               if (flag != null)
               {
                   // List<T> is not safe for concurrent adds, so parallel bodies take this lock.
                   lock (ErrorSnList)
                       ErrorSnList.Add(flag);
               }
               if (snCallBack != null)
               {
                   snCallBack(sn);
               }
           });
            return ErrorSnList;
        }

        /// <summary>
        /// Same parallel reboot as RebootList, reduced to 1 if any serial failed and 0 otherwise;
        /// an empty input gives 0.
        /// </summary>
        public int RebootListResult(List<string> snList, Action<string> snCallBack = null)
        {
            List<string> ErrorSnList = new List<string>();
            System.Threading.Tasks.Parallel.ForEach(snList, (sn) =>
            {
                string flag = Reboot(sn);
                if (flag != null)
                {
                    lock (ErrorSnList)
                        ErrorSnList.Add(flag);
                }
                if (snCallBack != null)
                {
                    snCallBack(sn);
                }
            });
            return ErrorSnList.Count > 0 ? 1 : 0;
        }
  
    }
}
