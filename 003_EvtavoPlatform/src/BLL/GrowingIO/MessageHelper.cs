/*
 * Builds and sends analytics events through GrowingIOHelper.SendMessageBySC. These cover PC and
 * application details, update and work-mode results, terminal login, binding and publish outcomes,
 * playlist media records and per-screen terminal details. Each event is an anonymous object,
 * usually stamped with GlobalVariable.UserKey and TimeStamp, wrapped in a single-element list
 * under an event name. Most public methods call a private …Self method inside a try that discards
 * any exception. The timed senders keep their last send time in ConfigFileManager and resend only
 * after more than three whole days, and terminal data comes from ScreenProtoStore and GetTInfo.
 */
using Evtavo.Platform.BLL.Screen;
using Evtavo.Platform.Enums;
using Evtavo.Platform.Global;
using Evtavo.Platform.HTTP;
using Evtavo.Platform.JsonConvert;
using Evtavo.Platform.PCInfo;
using Evtavo.Platform.Source.Data;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading;
using System.Threading.Tasks;
using Evtavo.Platform.Source.DBModel;

namespace Evtavo.Platform.BLL.GrowingIO
{
    public class MessageHelper
    {
        /// <summary>
        /// Sends PC details on the first run, when no SendPCInfoTime is stored, and after that only
        /// when more than three whole days have passed since the stored time.
        /// </summary>
        public static void SendPCInfoBaseonTime()
        {
            try
            {
                string TimeKey = ConfigFileManager.GetValueByKey("SendPCInfoTime", 0);

                if (TimeKey == null)
                {
                    ConfigFileManager.SetKeyAndValue("SendPCInfoTime", DateTime.Now.ToString(), 0);
                    SendPCInfo();
                }
                else
                {
                    // Days counts whole days, so 3 days 23 hours gives 3 and skips the send, while
                    // 4 days gives 4 and sends. A stored value that DateTime.Parse cannot read
                    // throws into the empty catch, and nothing is sent.
                    if ((DateTime.Now - DateTime.Parse(TimeKey)).Days > 3)
                    {
                        // The new time is saved before sending, so an exception in SendPCInfo
                        // still pushes the next attempt back by the full interval.
                        ConfigFileManager.SetKeyAndValue("SendPCInfoTime", DateTime.Now.ToString(), 0);
                        SendPCInfo();
                    }
                }
            }
            catch (Exception)
            { ; }

        }



        /// <summary>
        /// Follows the same schedule as SendPCInfoBaseonTime, but under its own key
        /// SendExpressInfoTime, so the two intervals run independently.
        /// </summary>
        public static void SendExpressInfoBaseonTime()
        {
            try
            {
                string TimeKey = ConfigFileManager.GetValueByKey("SendExpressInfoTime", 0);
                if (TimeKey == null)
                {
                    ConfigFileManager.SetKeyAndValue("SendExpressInfoTime", DateTime.Now.ToString(), 0);
                    SendExpressInfo();
                }
                else
                {
                    if ((DateTime.Now - DateTime.Parse(TimeKey)).Days > 3)
                    {
                        ConfigFileManager.SetKeyAndValue("SendExpressInfoTime", DateTime.Now.ToString(), 0);
                        SendExpressInfo();
                    }
                }
            }
            catch (Exception)
            { ; }

        }

        public static void SendExpressNewInfomation()
        {
            try
            {
                SendExpressNewInfo();
            }
            catch (Exception)
            { ; }
        }


        public static void SendExpressUpdate()
        {
            try
            {
                SendExpressUpdateSelf();
            }
            catch (Exception)
            { ; }
        }

        /// <summary>
        /// Reports the result of an automatic update. A non-blank TempVersion that differs from
        /// Version is sent as success, an equal one as fail, and a blank one sends nothing.
        /// </summary>
        private static void SendExpressUpdateSelf()
        {
            var tempVersion = ConfigFileManager.GetValueByKey("TempVersion", 7);
            var version = ConfigFileManager.GetValueByKey("Version", 1);
            if (string.IsNullOrWhiteSpace(tempVersion))
            {
                return;
            }
            // Example: TempVersion B and Version A differ, which gives state success with version
            // A and target_version B; if both are A the state is fail.
            if (tempVersion != version)
            {
                var info = new
                {
                    UserKey = GlobalVariable.UserKey,
                    TimeStamp = GlobalVariable.TimeStamp,
                    state = "success",
                    updateSrc = "auto",
                    version = version,
                    target_version = tempVersion
                };
                GrowingIOHelper.SendMessageBySC("express_update", new List<dynamic>() { info });
            }
            else
            {
                var info = new
                {
                    UserKey = GlobalVariable.UserKey,
                    TimeStamp = GlobalVariable.TimeStamp,
                    state = "fail",
                    updateSrc = "auto",
                    version = version,
                    target_version = tempVersion
                };
                GrowingIOHelper.SendMessageBySC("express_update", new List<dynamic>() { info });
            }

            // When sending succeeds, TempVersion is cleared so later calls return early; an
            // exception from SendMessageBySC skips this and leaves the value for the next call.
            ConfigFileManager.SetKeyAndValue("TempVersion", "", 7);
        }

        public static void SendExpressSwitchWorkType()
        {
            try
            {
                SendExpressSwitchWorkTypeSelf();
            }
            catch (Exception)
            { ; }
        }

        private static void SendExpressSwitchWorkTypeSelf()
        {
            // A missing SoftwareMode value is reported as UnKnow.
            var softWareType = ConfigFileManager.GetValueByKey("SoftwareMode", 0);
            var info = new
            {
                UserKey = GlobalVariable.UserKey,
                TimeStamp = GlobalVariable.TimeStamp,
                info_type = softWareType ?? "UnKnow",
            };
            GrowingIOHelper.SendMessageBySC("express_switch_worktype", new List<dynamic>() { info });
        }


        /// <summary>
        /// This sender has no try, so any exception from SendMessageBySC reaches the caller.
        /// </summary>
        public static void SendExpressDeviceKey(string sn, string deviceKey)
        {
            var info = new
            {
                UserKey = GlobalVariable.UserKey,
                TimeStamp = GlobalVariable.TimeStamp,
                deviceKey = deviceKey,
                sn = sn,
            };
            GrowingIOHelper.SendMessageBySC("express_t_devicekey", new List<dynamic>() { info });
        }

        /// <summary>
        /// Keeps the same defaults as SendExpressLoginResSelf, an empty info and isAuto true; info
        /// is passed along but never placed in the event.
        /// </summary>
        public static void SendExpressLoginRes(ScreenProtoModel screen, bool res, string info = "", bool isAuto = true)
        {
            try
            {
                SendExpressLoginResSelf(screen, res, info, isAuto);
            }
            catch (Exception)
            { ; }
        }

        private static void SendExpressLoginResSelf(ScreenProtoModel screen, bool res, string info = "", bool isAuto = true)
        {
            // ifmanual is the text of !isAuto, so an automatic login sends "False". screen must be
            // non-null because its fields are read here.
            var infoMation = new
            {
                UserKey = GlobalVariable.UserKey,
                TimeStamp = GlobalVariable.TimeStamp,
                ifmanual = (!isAuto).ToString(),
                isSucceed = res,
                sn = screen.Sn,
                name = screen.ProductName,
                system = screen.SysVersion,
                softver = screen.SoftVersion
            };
            GrowingIOHelper.SendMessageBySC("express_t_info", new List<dynamic>() { infoMation });
        }

        public static void SendExpressBindingRes(string bindingDes, string bindingJiedian, string bindingUserNameType,
    string bindingUserName, string screenName, string sn, string res, string timespan)
        {
            try
            {
                SendExpressBindingResSelf(bindingDes, bindingJiedian, bindingUserNameType, bindingUserName, screenName, sn, res, timespan);
            }
            catch (Exception)
            { ; }
        }

        private static void SendExpressBindingResSelf(string bindingDes, string bindingJiedian, string bindingUserNameType,
    string bindingUserName, string screenName, string sn, string res, string timespan)
        {
            // The parameters are renamed into the event's field names: timespan becomes time,
            // bindingJiedian becomes bind_node and bindingDes becomes res_description.
            var infoMation = new
            {
                UserKey = GlobalVariable.UserKey,
                TimeStamp = GlobalVariable.TimeStamp,
                time = timespan,
                res = res,
                sn = sn,
                name = screenName,
                account = bindingUserName,
                account_type = bindingUserNameType,
                bind_node = bindingJiedian,
                res_description = bindingDes
            };
            GrowingIOHelper.SendMessageBySC("express_binding_player", new List<dynamic>() { infoMation });
        }



        private static Object PlaylistLock = new Object();
        public static void SendPlaylistInfoBySn(string sn, PlayListData playListData)
        {
            SendPlaylistInfoBySnSelf(sn, playListData);
        }
        /// <summary>
        /// Sends the widget records from GetTInfo.GetPlaylistModel as one list inside the
        /// single-element payload, so the event carries a nested list. A null model, from an
        /// unknown widget type or any other exception there, sends nothing.
        /// </summary>
        private static void SendPlaylistInfoBySnSelf(string sn, PlayListData playListData)
        {
            var terminalInfo = GetTInfo.GetInstance().GetPlaylistModel(sn, playListData);

            var str = JsonConvert.iJsonConvert.SerializeObject(terminalInfo);
            if (terminalInfo == null)
            {
                return;
            }
            var str1 = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:fff");
            string[] valueTuple = { str1, sn, "express_publish_mediatype", str };
            GrowingIOHelper.SendMessageBySC("express_publish_mediatype", new List<dynamic>() { terminalInfo });


        }




        /// <summary>
        /// 发送更新时的设备信息通知
        /// </summary>
        /// <param name="publishingScreenList"></param>
        public static void SendTPublishInfo(IEnumerable<string> publishingScreenList)
        {
            try
            {
                // The work runs through TaskAsyncHelper.RunAsync, and the surrounding try catches
                // only what that call itself throws.
                TaskAsyncHelper.RunAsync(delegate
                {
                    SendTPublishInfoSelf(publishingScreenList);
                }, null, null);
            }
            catch (Exception)
            { ; }
        }

        private static void SendTPublishInfoSelf(IEnumerable<string> publishingScreenList)
        {
            // Screens are queried and sent one at a time, so each serial number waits for all of
            // GetManyInfo's terminal round trips before the next one begins. A null result from
            // GetManyInfo is still sent.
            foreach (var sn in publishingScreenList)
            {
                var terminalInfo = GetTInfo.GetInstance().GetManyInfo(sn);
                GrowingIOHelper.SendMessageBySC("express_t_info", new List<dynamic>() { terminalInfo });
            }
        }


        /// <summary>
        /// 发送更新时的设备信息通知
        /// </summary>
        public static void SendExpressPublishRes(string sn, string res, string fail_desc)
        {
            try
            {
                SendExpressPublishResSelf(sn, res, fail_desc);
            }
            catch (Exception)
            { ; }
        }

        /// <summary>
        /// state carries the caller's res text unchanged, and fail_desc is sent as given whatever
        /// the state is.
        /// </summary>
        private static void SendExpressPublishResSelf(string sn, string res, string fail_desc)
        {
            var info = new
            {
                UserKey = GlobalVariable.UserKey,
                TimeStamp = GlobalVariable.TimeStamp,
                sn = sn,
                state = res,
                fail_desc = fail_desc
            };
            GrowingIOHelper.SendMessageBySC("express_publish", new List<dynamic>() { info });
        }

        /// <summary>
        /// Returns at once. The task sleeps 60 seconds before calling SendTerminalInfo, and its own
        /// try discards any exception from it.
        /// </summary>
        public static void SendTerminalInfoBaseonTime()
        {
            Task.Factory.StartNew(() =>
            {
                System.Threading.Thread.Sleep(60 * 1000);
                try
                {
                    SendTerminalInfo();
                }
                catch (Exception)
                { ; }
            });
        }

        public static void SendPCInfo()
        {
            var pcInfo = PCInfoHelper.GetPcInfoData(false);
            var gpu = "";
            // The names of all video controllers are joined with two spaces, so controllers A and
            // B give "A  B"; a null list leaves gpuType empty.
            if (pcInfo.VideoControllerInfoList != null)
                foreach (var videoControllerInfo in pcInfo.VideoControllerInfoList)
                {
                    if (gpu == "")
                    {
                        gpu = videoControllerInfo.Name;
                    }
                    else
                    {
                        gpu += "  " + videoControllerInfo.Name;
                    }
                }
            // Storing NaN when VModeSize is absent lets the monitorSize read below return NaN
            // instead of a missing value.
            if (ConfigFileManager.GetValueByKey("VModeSize", 7) == null)
            {
                ConfigFileManager.SetKeyAndValue("VModeSize", "NaN", 7);
            }

            var isNew = IsNewUser();


            var info = new
            {
                createTime = pcInfo.CreateTime,
                activeTime = pcInfo.ActiveTime,
                osVersion = pcInfo.OSVersion,
                systemPageSize = pcInfo.SystemPageSize,
                windowsSize = pcInfo.WindowSize,
                cpuType = pcInfo.CPUType,
                mac = pcInfo.Mac,
                gpuType = gpu,
                monitorSize = ConfigFileManager.GetValueByKey("VModeSize", 7),
                nu = isNew
            };

            GrowingIOHelper.SendMessageBySC("express_pc_info", new List<dynamic>() { info });
        }

        /// <summary>
        /// Returns 1 when the per-user config JSON under LocalApplicationData does not exist and 0
        /// when it does; the result is sent as nu.
        /// </summary>
        private static int IsNewUser()
        {
            var userDiretory = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\ViPlexExpress\\Config\\";
            var configFileName = "ViPlexExpressConfig.json";

            if (File.Exists(userDiretory + configFileName))
            {
                return 0;
            }
            else
            {
                return 1;
            }
        }


        /// <summary>
        /// Sends application mode, version, OEM data and MAC under the same express_pc_info event
        /// name as SendPCInfo, so both payload shapes share one event.
        /// </summary>
        public static void SendExpressInfo()
        {
            var pcInfo = ExpressInfoHelper.GetExpressInfo();

            var info = new
            {
                workMode = pcInfo.WorkMode,
                versionCode = pcInfo.VersionCode,
                IsOEM = pcInfo.IsOEM,
                mac = pcInfo.Mac,
                OEMName = pcInfo.OEMName,
                UserKey = GlobalVariable.UserKey,
                TimeStamp = GlobalVariable.TimeStamp
            };

            GrowingIOHelper.SendMessageBySC("express_pc_info", new List<dynamic>() { info });
        }

        /// <summary>
        /// Merges the application fields of SendExpressInfo with the OS, CPU, GPU and MAC fields of
        /// SendPCInfo into one express_newinfo event. It makes sure VModeSize exists but does not
        /// include it, and it does not call IsNewUser.
        /// </summary>
        private static void SendExpressNewInfo()
        {
            var expressInfo = ExpressInfoHelper.GetExpressInfo();
            var pcInfo = PCInfoHelper.GetPcInfoData(false);
            var gpu = "";
            if (pcInfo.VideoControllerInfoList != null)
                foreach (var videoControllerInfo in pcInfo.VideoControllerInfoList)
                {
                    if (gpu == "")
                    {
                        gpu = videoControllerInfo.Name;
                    }
                    else
                    {
                        gpu += "  " + videoControllerInfo.Name;
                    }
                }
            if (ConfigFileManager.GetValueByKey("VModeSize", 7) == null)
            {
                ConfigFileManager.SetKeyAndValue("VModeSize", "NaN", 7);
            }

            var info = new
            {
                workMode = expressInfo.WorkMode,
                versionCode = expressInfo.VersionCode,
                IsOEM = expressInfo.IsOEM,
                OEMName = expressInfo.OEMName,
                osVersion = pcInfo.OSVersion,
                systemPageSize = pcInfo.SystemPageSize,
                windowsSize = pcInfo.WindowSize,
                cpuType = pcInfo.CPUType,
                mac = pcInfo.Mac,
                gpuType = gpu,
                UserKey = GlobalVariable.UserKey,
                TimeStamp = GlobalVariable.TimeStamp
            };

            GrowingIOHelper.SendMessageBySC("express_newinfo", new List<dynamic>() { info });
        }


        /// <summary>
        /// Sends one express_t_info event for each screen in the LOGIN state, then records a new
        /// time for exactly those serial numbers through InfoTimeHelper.
        /// </summary>
        public static void SendTerminalInfo()
        {
            var sn_lsts = new List<string>();
            var xxs = new List<object>();
            foreach (var screen in ScreenProtoStore.GetInstance().Screenlist.Where(x => x.State == ScreenStateEnum.LOGIN))
            {
                // update is read before SetTerminalNewTime runs below, so it carries the time
                // stored by the previous report.
                var info = new
                {
                    sn = screen.Sn,
                    update = InfoTimeHelper.GetTerminalNewTime(screen.Sn),
                    enable = InfoTimeHelper.GetTermianlActivationTime(screen.Sn),
                    resolution = screen.Width + "x" + screen.Height,
                    name = screen.ProductName,
                    system = screen.Platform,
                    softver = screen.SysVersion,
                    version = screen.SoftVersion
                };
                xxs.Add(info);
                GrowingIOHelper.SendMessageBySC("express_t_info", new List<dynamic>() { info });
                sn_lsts.Add(screen.Sn);

            }

            // With no logged-in screen, nothing is sent and the stored times are left untouched.
            if (xxs.Count() != 0)
            {
                InfoTimeHelper.SetTerminalNewTime(sn_lsts);
            }
        }
    }
}
