/*
 * Sends analytics events for install, start and exit, program management, editor prompts, terminal
 * control and program publishing through GrowingIOHelper.SendMessageBySCNew. Each event is an
 * anonymous object that carries the same identity fields from GlobalVariable, plus fields specific
 * to that event. Events that cover the logged-in screens in ScreenProtoStore are split into
 * batches of at most 20 screens. Each batch joins its per-screen values with commas through
 * DataUtil.ListToString, and every batch of one call shares one timestamp read from
 * GlobalVariable.TimeStamp. Lookups that may block, such as device model ids from TerminalInfoBLL,
 * run on a new Thread or Task, so callers return at once. A successful publish also copies the
 * program's json files and thumbnails into a folder under GlobalVariable.ProgramUpDir, zips it,
 * and passes the zip through UptoIssServer in token, signature, upload and backend-record steps.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Evtavo.Platform.BLL.Screen;
using Evtavo.Platform.BLL.Screen.ScreenCtrl.TerminalInfo;
using Evtavo.Platform.Enums;
using Evtavo.Platform.Global;
using Evtavo.Platform.HTTP;
using Evtavo.Platform.Model.Bll.ModelBLL;
using Evtavo.Platform.Model.Data;
using Evtavo.Platform.Source.Data;
using Evtavo.Platform.Source.DBModel;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

namespace Evtavo.Platform.BLL.ReportData
{
    /// <summary>
    /// Has only static methods and holds no fields of its own, so all of its state comes from
    /// GlobalVariable, the config files, ScreenProtoStore and ScheduleBLL at the moment of each
    /// call.
    /// </summary>
    public class ReportUserData
    {

        /// <summary>
        /// 发送软件安装埋点，只在第一次启动时发送，Express升级安装时不发送（是否第一次启动通过0号配置文件中是否有ExpressInstalled这个键来判断）
        /// </summary>
        public static void InstalledReport()
        {
            // Reads the ExpressInstalled key from config file 0. Any non-null value counts as
            // already installed, whatever its text, and only a missing key lets the install event
            // through.
            string Installed = ConfigFileManager.GetValueByKey( "ExpressInstalled",0);



          

            if (Installed != null)
            {
                return;
            }

            // The install event has no terminal fields and no timestamp argument, unlike the start
            // and exit events below.
            var jsondata = new
            {

                Platform_Type = GlobalVariable.Platform_Type,
                DistinctID = GlobalVariable.App_Name,
                mac_list= GlobalVariable.MacList,
               
                express_ip= GlobalVariable.LocalIp,
                os_name= GlobalVariable.OsName,
                description="Express安装",
                express_version= GlobalVariable.ExpressVersion,
                


            };
            // The third argument is the one named isBatch in the calls further down, and here it
            // is false.
            GrowingIOHelper.SendMessageBySCNew("express_install", jsondata, false);

            //第一次启动，记录对应键值
            ConfigFileManager.SetKeyAndValue( "ExpressInstalled", "installed",0);


        }


        /// <summary>
        /// 发送Express开机报告
        /// </summary>
        public static void StartAndExitReport(EXPRESSSTATUSENUM expressStateEnum)
        {
            // dhcp stays null for start events. Only exit events report "关闭" or "开启", taken from
            // GlobalVariable.IsDHCPOpened, and exit events also send a null description.
            string dhcp=null;
            string eventName = "express_start";
            string description = "Express启动";
            if (expressStateEnum == EXPRESSSTATUSENUM.EXIT)
            {
                eventName = "express_exit";
                description = null;
                dhcp = "关闭";
                if (GlobalVariable.IsDHCPOpened)
                     dhcp = "开启";
                
            }
            // The mode is the one stored at the start ("T" terminal mode, "V" stand-alone play). A mode
            // matching neither branch sends no start or exit event at all.
            var express_mode = GlobalVariable.ExpressWorkMode; //Express工作模式
            if (express_mode == "T")
            {
                // Read once, so every batch sent by this call carries the same timestamp and the
                // batches can be grouped as one report.
                var timestamp = GlobalVariable.TimeStamp;
                //先存储信息

                List<string> alias = new List<string>(),state=new List<string>(),ip=new List<string>(),width=new List<string>(),height=new List<string>();
                string autoReconnectFunc = "关闭自动重连";
                // Convert.ToBoolean returns false for a null string, so a missing
                // AutoConnectEnabled key reads as off. A value that is neither "True" nor "False"
                // (case-insensitive) throws FormatException.
                if (Convert.ToBoolean(ConfigFileManager.GetValueByKey("AutoConnectEnabled",0)))
                    autoReconnectFunc = "开启自动重连";
                // This is the live screen list of the store, and list.Count is read again on each
                // pass. Screens in every state are reported here, not only logged-in ones.
                var list = ScreenProtoStore.GetInstance().Screenlist;
                for (int i = 0; i < list.Count; i++)
                {
                    var scn = list[i];
                    alias.Add(scn.Alias);
                    // LOGIN maps to "在线" and LOGOUT maps to "未登录". Any other state is reported as
                    // "离线".
                    if (scn.State == ScreenStateEnum.LOGIN)
                        state.Add("在线");
                    else if (scn.State == ScreenStateEnum.LOGOUT)
                        state.Add("未登录");
                    else
                        state.Add("离线");
                    ip.Add(scn.Ip);
                    height.Add(scn.Height.ToString());
                    width.Add(scn.Width.ToString());


                    // Example: 45 screens send three events, at i = 19, 39 and 44, holding 20, 20
                    // and 5 screens. With exactly 40 screens both conditions meet at i = 39, so
                    // only two events go out and no empty third event is sent.
                    if (i==list.Count-1 || alias.Count == 20)//一次最多发20台
                    {
                        var jsondata = new
                        {
                            Platform_Type = GlobalVariable.Platform_Type,
                            DistinctID = GlobalVariable.App_Name,
                            mac_list = GlobalVariable.MacList,

                            express_ip = GlobalVariable.LocalIp,
                            os_name = GlobalVariable.OsName,
                            express_version = GlobalVariable.ExpressVersion,
                            express_mode = express_mode,
                            description= description,

                            terminal_alias = DataUtil.ListToString(alias, ","),
                            terminal_state=DataUtil.ListToString(state, ","),
                            terminal_ip=DataUtil.ListToString(ip, ","),
                            terminal_height= DataUtil.ListToString(height, ","),
                            terminal_width=DataUtil.ListToString(width, ","),
                            auto_reconnect=autoReconnectFunc,
                            dhcp=dhcp
                        };
                        // Batched sends pass isBatch true together with the shared timestamp. The
                        // single-event paths below pass neither.
                        GrowingIOHelper.SendMessageBySCNew(eventName, jsondata, true, timestamp);

                        // The five lists are cleared together, so the next batch starts empty and
                        // every position in the joined strings still refers to the same screen.
                        alias.Clear(); state.Clear(); ip.Clear(); width.Clear(); height.Clear();
                    }
                }

                // With no screens the loop sends nothing. This branch sends one event with the
                // lists still empty, isBatch false and no timestamp.
                if (list.Count == 0)
                {
                    var jsondata = new
                        {
                        Platform_Type = GlobalVariable.Platform_Type,
                        DistinctID = GlobalVariable.App_Name,
                        mac_list = GlobalVariable.MacList,

                        express_ip = GlobalVariable.LocalIp,
                        os_name = GlobalVariable.OsName,
                        express_version = GlobalVariable.ExpressVersion,
                        express_mode = express_mode,
                        description = description,

                        terminal_alias = DataUtil.ListToString(alias, ","),
                        terminal_state = DataUtil.ListToString(state, ","),
                        terminal_ip = DataUtil.ListToString(ip, ","),
                        terminal_height = DataUtil.ListToString(height, ","),
                        terminal_width = DataUtil.ListToString(width, ","),
                        auto_reconnect = autoReconnectFunc,
                        dhcp = dhcp
                    };
                    GrowingIOHelper.SendMessageBySCNew(eventName, jsondata, false);
                }
                
            }
            // In "V" mode the terminal fields are single spaces and no dhcp field is sent. The
            // auto_reconnect field carries the auto-start setting read from config file 4, not the
            // reconnect setting.
            if (express_mode == "V")
            {
                string auto_start = "关闭开机播放";
                // Convert.ToBoolean follows the same rule as above: a missing AutoStart key reads
                // as off, and text other than true or false throws.
                if (Convert.ToBoolean(ConfigFileManager.GetValueByKey("AutoStart", 4)))
                    auto_start = "开启开机播放";
                var jsondata = new
                {
                    Platform_Type = GlobalVariable.Platform_Type,
                    DistinctID = GlobalVariable.App_Name,
                    mac_list = GlobalVariable.MacList,

                    express_ip = GlobalVariable.LocalIp,
                    os_name = GlobalVariable.OsName,
                    express_version = GlobalVariable.ExpressVersion,
                    express_mode = express_mode,
                    description = description,

                    terminal_alias = " ",
                    terminal_state = " ",
                    terminal_ip = " ",
                    terminal_height = " ",
                    terminal_width = " ",
                    auto_reconnect = auto_start
                };
                GrowingIOHelper.SendMessageBySCNew(eventName, jsondata, false);
            }

            

        }


        /// <summary>
        /// 节目Play发送节目取消事件
        /// </summary>
        /// <param name="eventName">express_applyschedule express_applyplaylist</param>
        /// <param name="programName"></param>
        /// <param name="mgType"></param>
        public static void ProgramMgReport(string eventName,string programName,string mgType, bool isSuccess = true, string reason=null)
        {
            // Only screens in the LOGIN state are reported. They are copied into modelList on the
            // calling thread, so the worker thread walks a fixed set even if the store changes
            // afterwards.
            var screenlist = ScreenProtoStore.GetInstance().Screenlist;
            string result = "失败";
            if (isSuccess)
                result = "成功";
            List<ScreenProtoModel> modelList = new List<ScreenProtoModel>();
            foreach (var scn in screenlist)
            {
                if (scn.State == ScreenStateEnum.LOGIN)
                {
                    modelList.Add(scn);
                }
            }

            List<string> typelist = new List<string>();
            List<string> snList = new List<string>();
            List<string> modelIdList = new List<string>();

            // Captured before the thread starts, so all batches share one timestamp taken at the
            // moment of the call.
            long timestamp = GlobalVariable.TimeStamp;
            if (modelList.Count>0)
            {
                // Model-id lookups run once per screen on this thread, and the method returns
                // right after Start without waiting for any batch to be sent.
                Thread thread = new Thread(new ThreadStart(() =>
                {
                    for (var i = 0; i < modelList.Count(); i++)
                    {
                        ScreenProtoModel model = modelList[i];
                        string terminalType = "Tplayer";
                        // Contains is a case-sensitive ordinal match, so only a ProductName
                        // holding "VPlayer" becomes "Vplayer". Every other product, including
                        // "vplayer", is reported as "Tplayer".
                        if (model.ProductName.Contains("VPlayer"))
                            terminalType = "Vplayer";
                        typelist.Add(terminalType);
                        snList.Add(model.Sn);
                        TerminalInfoBLL terminalInfoBLL = new TerminalInfoBLL();
                        // A new TerminalInfoBLL is made for each screen, and whatever model_id it
                        // returns is reported as text, in the same position as the screen's sn and
                        // type.
                        terminalInfoBLL.GetDeviceModelId(model, out int model_id);
                        modelIdList.Add(model_id.ToString());

                        // Same batching rule as the start report. For example, 21 logged-in
                        // screens send a batch of 20 at i = 19 and a batch of 1 at i = 20.
                        if (typelist.Count ==20|| i == (modelList.Count - 1))
                        {
                            var jsondata = new
                            {
                                Platform_Type = GlobalVariable.Platform_Type,
                                DistinctID = GlobalVariable.App_Name,
                                mac_list = GlobalVariable.MacList,
                                express_ip = GlobalVariable.LocalIp,
                                os_name = GlobalVariable.OsName,
                                express_version = GlobalVariable.ExpressVersion,
                                express_mode = GlobalVariable.ExpressWorkMode,
                                mg_type = mgType,
                                terminal_type = DataUtil.ListToString(typelist, ","),
                                result = result,
                                reason = reason,
                                sn=DataUtil.ListToString(snList, ","),
                                model_id = DataUtil.ListToString(modelIdList, ","),
                                program_name = programName
                            };

                            GrowingIOHelper.SendMessageBySCNew(eventName, jsondata, isBatch: true, timestamp: timestamp);
                            typelist.Clear();
                            snList.Clear();
                            modelIdList.Clear();
                        }
                    }
                }));
                thread.Start();
            }
            else
            {
                // With no logged-in screens, one event is sent straight away with empty
                // terminal_type and sn and no model_id field. It still passes isBatch true and the
                // timestamp.
                var jsondata = new
                {
                    Platform_Type = GlobalVariable.Platform_Type,
                    DistinctID = GlobalVariable.App_Name,
                    mac_list = GlobalVariable.MacList,
                    express_ip = GlobalVariable.LocalIp,
                    os_name = GlobalVariable.OsName,
                    express_version = GlobalVariable.ExpressVersion,
                    express_mode = GlobalVariable.ExpressWorkMode,
                    mg_type = mgType,
                    terminal_type = DataUtil.ListToString(typelist, ","),
                    result = result,
                    reason = reason,
                    sn = DataUtil.ListToString(snList, ","),
                    program_name = programName
                   

                };

                GrowingIOHelper.SendMessageBySCNew(eventName, jsondata, isBatch: true, timestamp: timestamp);
            }

 

            
        }
        /// <summary>
        ///cms publish 节目  事件
        /// </summary>
        /// <param name="eventName"></param>
        /// <param name="programName"></param>
        /// <param name="mgType"></param>
        /// <param name="isSuccess"></param>
        /// <param name="reason"></param>
        public static void ProgramMgReport(string eventName, string programName, string mgType,int width,int height,string solFrom, bool isSuccess = true, string reason = null)
        {
            // Works like the overload above, but every event also carries the program's width,
            // height and sol_from.
            var screenlist = ScreenProtoStore.GetInstance().Screenlist;
            string result = "失败";
            if (isSuccess)
                result = "成功";
            List<ScreenProtoModel> modelList = new List<ScreenProtoModel>();
            foreach (var scn in screenlist)
            {
                if (scn.State == ScreenStateEnum.LOGIN)
                {
                    modelList.Add(scn);
                }
            }

            List<string> typelist = new List<string>();
            List<string> snList = new List<string>();
            List<string> modelIdList = new List<string>();

            long timestamp = GlobalVariable.TimeStamp;
            if (modelList.Count > 0)
            {
                // As above, the model-id lookups and sends run on a new thread and the method does
                // not wait for them.
                Thread thread = new Thread(new ThreadStart(() =>
                {
                    for (var i = 0; i < modelList.Count(); i++)
                    {
                        ScreenProtoModel model = modelList[i];
                        string terminalType = "Tplayer";
                        if (model.ProductName.Contains("VPlayer"))
                            terminalType = "Vplayer";
                        typelist.Add(terminalType);
                        snList.Add(model.Sn);
                        TerminalInfoBLL terminalInfoBLL = new TerminalInfoBLL();
                        terminalInfoBLL.GetDeviceModelId(model, out int model_id);
                        modelIdList.Add(model_id.ToString());

                        // Batches of at most 20 logged-in screens; the last partial batch is sent
                        // when i reaches the final index.
                        if (typelist.Count == 20 || i == (modelList.Count - 1))
                        {
                            var jsondata = new
                            {
                                Platform_Type = GlobalVariable.Platform_Type,
                                DistinctID = GlobalVariable.App_Name,
                                mac_list = GlobalVariable.MacList,
                                express_ip = GlobalVariable.LocalIp,
                                os_name = GlobalVariable.OsName,
                                express_version = GlobalVariable.ExpressVersion,
                                express_mode = GlobalVariable.ExpressWorkMode,
                                mg_type = mgType,
                                terminal_type = DataUtil.ListToString(typelist, ","),
                                result = result,
                                reason = reason,
                                sn = DataUtil.ListToString(snList, ","),
                                model_id = DataUtil.ListToString(modelIdList, ","),
                                program_name = programName,
                                height = height,
                                width = width,
                                sol_from = solFrom
                            };
                            GrowingIOHelper.SendMessageBySCNew(eventName, jsondata, isBatch: true, timestamp: timestamp);
                            typelist.Clear();
                            snList.Clear();
                            modelIdList.Clear();
                        }
                    }
                }));
                thread.Start();
                
            }
            else
            {
                // With no logged-in screens, one event with empty terminal lists and no model_id
                // field is sent at once.
                var jsondata = new
                {
                    Platform_Type = GlobalVariable.Platform_Type,
                    DistinctID = GlobalVariable.App_Name,
                    mac_list = GlobalVariable.MacList,
                    express_ip = GlobalVariable.LocalIp,
                    os_name = GlobalVariable.OsName,
                    express_version = GlobalVariable.ExpressVersion,
                    express_mode = GlobalVariable.ExpressWorkMode,
                    mg_type = mgType,
                    terminal_type = DataUtil.ListToString(typelist, ","),
                    result = result,
                    reason = reason,
                    sn = DataUtil.ListToString(snList, ","),
                    program_name = programName,
                    height = height,
                    width = width,
                    sol_from = solFrom
                };
                GrowingIOHelper.SendMessageBySCNew(eventName, jsondata, isBatch: true, timestamp: timestamp);
            }
           
        }


        /// <summary>
        /// 确定节目信息时上报
        /// </summary>
        /// <param name="programName"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="solFrom"></param>
        public static void ProgramDetailReport(string programName, int width, int height, string solFrom, bool isSuccess = true, string reason = null)
        {
            // Follows the same flow as ProgramMgReport, but the event name is always
            // express_program_detail and mg_type is fixed to "Express节目管理-确定节目信息".
            var screenlist = ScreenProtoStore.GetInstance().Screenlist;
            string result = "失败";
            if (isSuccess)
                result = "成功";
            List<ScreenProtoModel> modelList = new List<ScreenProtoModel>();
            foreach (var scn in screenlist)
            {
                if (scn.State == ScreenStateEnum.LOGIN)
                {
                    modelList.Add(scn);
                }
            }

            List<string> typelist = new List<string>();
            List<string> snList = new List<string>();
            List<string> modelIdList = new List<string>();

            long timestamp = GlobalVariable.TimeStamp;
            if (modelList.Count > 0)
            {
                // The worker thread does the model-id lookups and sends, so the caller is not held
                // up by TerminalInfoBLL.
                Thread thread = new Thread(new ThreadStart(() =>
                {
                    for (var i = 0; i < modelList.Count(); i++)
                    {
                        ScreenProtoModel model = modelList[i];
                        string terminalType = "Tplayer";
                        if (model.ProductName.Contains("VPlayer"))
                            terminalType = "Vplayer";
                        typelist.Add(terminalType);
                        snList.Add(model.Sn);
                        TerminalInfoBLL terminalInfoBLL = new TerminalInfoBLL();
                        terminalInfoBLL.GetDeviceModelId(model, out int model_id);
                        modelIdList.Add(model_id.ToString());

                        // Sends after every 20 screens and after the last one, and then clears the
                        // three lists that go into the next event.
                        if (typelist.Count == 20 || i == (modelList.Count - 1))
                        {
                            var jsondata = new
                            {
                                Platform_Type = GlobalVariable.Platform_Type,
                                DistinctID = GlobalVariable.App_Name,
                                mac_list = GlobalVariable.MacList,
                                express_ip = GlobalVariable.LocalIp,
                                os_name = GlobalVariable.OsName,
                                express_version = GlobalVariable.ExpressVersion,
                                express_mode = GlobalVariable.ExpressWorkMode,
                                mg_type = "Express节目管理-确定节目信息",
                                terminal_type = DataUtil.ListToString(typelist, ","),
                                result = result,
                                reason = reason,
                                sn = DataUtil.ListToString(snList, ","),
                                model_id = DataUtil.ListToString(modelIdList, ","),
                                program_name = programName,
                                height = height,
                                width = width,
                                sol_from = solFrom
                            };
                            GrowingIOHelper.SendMessageBySCNew("express_program_detail", jsondata, isBatch: true, timestamp: timestamp);
                            typelist.Clear();
                            snList.Clear();
                            modelIdList.Clear();
                        }
                    }
                }));
                thread.Start();
            }
            else
            {
                // This is the path for when no screen is logged in: one event without model_id and
                // with empty terminal_type and sn.
                var jsondata = new
                {
                    Platform_Type = GlobalVariable.Platform_Type,
                    DistinctID = GlobalVariable.App_Name,
                    mac_list = GlobalVariable.MacList,
                    express_ip = GlobalVariable.LocalIp,
                    os_name = GlobalVariable.OsName,
                    express_version = GlobalVariable.ExpressVersion,
                    express_mode = GlobalVariable.ExpressWorkMode,
                    mg_type = "Express节目管理-确定节目信息",
                    terminal_type = DataUtil.ListToString(typelist, ","),
                    result = result,
                    reason = reason,
                    sn = DataUtil.ListToString(snList, ","),
                    program_name = programName,
                    height = height,
                    width = width,
                    sol_from = solFrom
                };
                GrowingIOHelper.SendMessageBySCNew("express_program_detail", jsondata, isBatch: true, timestamp: timestamp);
            }




        }
        /// <summary>
        /// A null reminderType sends express_editor_trigger, and any other value sends
        /// express_editor_popup. In trigger events reminder_type stays null, and triggerType
        /// defaults to "媒体重合".
        /// </summary>
        public static void MediaCoveredReport(string programName, string triggerType ="媒体重合", string reminderType=null)
        {
            string eventName = "express_editor_popup";
            if (reminderType == null)
                eventName = "express_editor_trigger";
            var jsondata = new
            {

                Platform_Type = GlobalVariable.Platform_Type,
                DistinctID = GlobalVariable.App_Name,
                mac_list = GlobalVariable.MacList,
                express_ip = GlobalVariable.LocalIp,
                os_name = GlobalVariable.OsName,
                express_version = GlobalVariable.ExpressVersion,
                express_mode = GlobalVariable.ExpressWorkMode,
                program_name = programName,
                trigger_type = triggerType,
                reminder_type = reminderType,
            };
            GrowingIOHelper.SendMessageBySCNew(eventName, jsondata, false);

        }

        /// <summary>
        /// 终端控制埋点上报
        /// </summary>
        /// <param name="sn">SN号</param>
        /// <param name="controlType">ControlType 远程遥控</param>
        /// <param name="node">归属节点</param>
        /// <param name="user">所属用户</param>
        public static void TerminalControlServerReport(string sn, string controlType, string node, string user, bool isSuccess = true, string reason = null)
        {
            // A null or empty sn sends nothing at all.
            if (string.IsNullOrEmpty(sn))
                return;
            // GetScreen may return null for an unknown sn. In that case terminal_type stays null
            // and the screen model passed to GetDeviceModelId is null.
            var screenModel = ScreenProtoStore.GetInstance().GetScreen(sn);
            string result = "失败";
            if (isSuccess)
                result = "成功";
            string Terminal_type = null;
            if (screenModel!=null)
            {
                 Terminal_type = "Tplayer";
                if (screenModel.ProductName.Contains("VPlayer"))
                    Terminal_type = "Vplayer";
            }

          
            // The lookup and the send run on the task pool. The caller gets no result, and an
            // exception inside the task is not seen by the caller.
            Task.Factory.StartNew(()=> {
                TerminalInfoBLL terminalInfoBLL = new TerminalInfoBLL();
                terminalInfoBLL.GetDeviceModelId(screenModel, out int model_id);
                var jsondata = new
                {
                    Platform_Type = GlobalVariable.Platform_Type,
                    DistinctID = GlobalVariable.App_Name,
                    mac_list = GlobalVariable.MacList,
                    express_ip = GlobalVariable.LocalIp,
                    os_name = GlobalVariable.OsName,
                    express_version = GlobalVariable.ExpressVersion,
                    express_mode = GlobalVariable.ExpressWorkMode,
                    model_id = model_id.ToString(),
                    control_type = controlType,
                    terminal_type = Terminal_type,
                    result = result,
                    reason = reason,
                    sn = sn,
                    node = node,
                    user = user,
                };
                GrowingIOHelper.SendMessageBySCNew("express_terminal_control", jsondata, false);
            });
            
        }

        /// <summary>
        /// 节目发布的时候上报
        /// </summary>
        public static void PublishProgramReport(string sn, object playlist_obj, string programPath, string programType="普通节目",  bool isSuccess = true, string reason = null)
        {
            // A null or empty sn stops here, before any copy, upload or event.
            if (string.IsNullOrEmpty(sn))
                return;

            List<string> images = new List<string>();
            string programName="", uu_id="";
            // Only the exact text "普通节目" treats playlist_obj as PlayListData. Any other
            // programType casts it directly to ScheduleData, and that cast throws
            // InvalidCastException if the object is of another type.
            if (programType == "普通节目")
            {
                var play = playlist_obj as PlayListData;
                programName = play.name;
                uu_id = play.uuid.ToString();
                images.Add(play.thumbpath);
            }
            else
            {
                ScheduleData data = (ScheduleData)playlist_obj;
                programName = data.Name;
                uu_id = data.Guid.ToString();

                // For a schedule, the thumbnails of every playlist matching the schedule name are
                // gathered. A null result leaves images empty, so the zip then holds no
                // screenshots.
                List<PlayListData> playlist = ScheduleBLL.GetInstance().GetAllPlayListDataListByName(data.Name);
                if (playlist!=null)
                {
                    foreach (var item in playlist)
                    {
                        images.Add(item.thumbpath);
                    }
                }
            
            }
          
            
            var screenModel = ScreenProtoStore.GetInstance().GetScreen(sn);
            
            // Path.GetDirectoryName returns null for a root path such as "C:\" or for null input.
            // That case is turned into an empty string, which later makes the json copy fail
            // inside its catch.
            string programSourceDir = Path.GetDirectoryName(programPath);
            if (programSourceDir == null)
            {
                programSourceDir = "";
                    
            }
            string result = "失败";
            if (isSuccess)
                result = "成功";

            //打包
            long timestamp = GlobalVariable.TimeStamp;
            // Example: DistinctID "D1", sn "SN9", uu_id "abc" and timestamp 1700000000000 give
            // "D1_SN9_abc_1700000000000". This id names the upload folder and its zip, and it is
            // reported as program_id in the event.
            string programID = GlobalVariable.DistinctID + "_" + sn + "_" + uu_id + "_" + timestamp.ToString();
            //使用Task池上传节目到ISS，而不牵连主线程正常运行
            if (isSuccess)
            {
                // Only successful publishes are copied and uploaded. This runs on the task pool,
                // so a slow copy, zip or network call does not block the caller.
                Task.Factory.StartNew(() =>
                {
                    string newProgramDir = GlobalVariable.ProgramUpDir + "\\" + programID;
                    if (!Directory.Exists(newProgramDir))
                    {
                        Directory.CreateDirectory(newProgramDir);
                    }
                    string toISSProgramPath=null;
                    // Returns the path of the zip, which sits beside the folder and has the same
                    // name with ".zip" appended.
                    toISSProgramPath= CoppyAndCompressProgram(programID, images ,programSourceDir, newProgramDir);
                    //上传到ISS
                    uptoIssServer(toISSProgramPath, sn, uu_id, timestamp);
                   

                });
            }
           

            // The event is sent whether or not the publish succeeded. It shares timestamp and
            // programID with the upload task, although the two run independently and in no fixed
            // order.
            Thread thread = new Thread(new ThreadStart(() =>
            {
                string terminalType = null;
                if (screenModel != null)
                {
                    terminalType = "Tplayer";
                    if (screenModel.ProductName.Contains("VPlayer"))
                        terminalType = "Vplayer";
                }
                TerminalInfoBLL terminalInfoBLL = new TerminalInfoBLL();
                terminalInfoBLL.GetDeviceModelId(screenModel, out int model_id);

                var jsondata = new
                {
                    Platform_Type = GlobalVariable.Platform_Type,
                    DistinctID = GlobalVariable.App_Name,
                    mac_list = GlobalVariable.MacList,
                    express_ip = GlobalVariable.LocalIp,
                    os_name = GlobalVariable.OsName,
                    express_version = GlobalVariable.ExpressVersion,
                    express_mode = GlobalVariable.ExpressWorkMode,
                    mg_type = "Express发布节目",
                    program_name = programName,
                    program_id = programID,
                    program_type = programType,
                    model_id = model_id.ToString(),
                    terminal_type = terminalType,
                    result = result,
                    reason = reason,
                    sn = sn,

                    
                };

                // Sent with isBatch true and the shared timestamp, as the other per-terminal
                // program events are.
                GrowingIOHelper.SendMessageBySCNew("express_publish", jsondata, isBatch: true, timestamp: timestamp);
            }));
            thread.Start();




        }

        //将节目信息和节目缩略图从源目录copy到目标文件夹
        private static void CoppysourceProgram(List<string> src_Imags, string src_programDir,string des_programDir)
        {
            //拷贝图片缩略图到Screenshot文件夹
            string srcScreenshotPath = des_programDir + "\\program";
            // Thumbnail images are copied into the "screenshot" subfolder, and the json files of
            // the source directory go into the "program" subfolder.
            string srcProgramPath = des_programDir + "\\screenshot";
            if (!Directory.Exists(srcScreenshotPath))
            {
                Directory.CreateDirectory(srcScreenshotPath);
            }
            if (!Directory.Exists(srcProgramPath))
            {
                Directory.CreateDirectory(srcProgramPath);
            }

            foreach (var imagePath in src_Imags)
            {
                // Thumbnails whose files do not exist are skipped without notice. Each copied
                // thumbnail keeps only its file name in the destination.
                if (File.Exists(imagePath))
                {
                    FileManager.CopyFile(imagePath, srcProgramPath + "\\" + Path.GetFileName(imagePath));
                }
            }
          

            // Only the json copy is wrapped. Any exception here, such as an empty source path
            // making Directory.GetFiles throw ArgumentException, is swallowed and leaves the
            // program subfolder empty.
            try
            {
         
                // With no SearchOption given, only the json files at the top level of the source
                // folder are matched, not those in its subfolders.
                string[] files = Directory.GetFiles(src_programDir, "*.json");
                    foreach (var file in files)
                    {
                        FileManager.CopyFile(file, srcScreenshotPath + "\\" + Path.GetFileName(file));
                    }
                
               
            }
            catch
            { }
        }


        /// <summary>
        /// The copy must finish before zipping, because the zip holds whatever is in des_programDir
        /// at that moment.
        /// </summary>
        private static string CoppyAndCompressProgram(string programId,List<string> src_Imags,  string src_programDir, string des_programDir)
        {

            //将缩略图和节目信息拷贝到目标文件夹
            CoppysourceProgram(src_Imags, src_programDir, des_programDir);

            //压缩节目,返回节目压缩包路径
            string programZipPath = des_programDir + ".zip";
            // By default the zip holds the folder's contents without the folder itself.
            // CreateFromDirectory throws IOException if the zip file already exists, and inside
            // the upload task that stops the upload.
            ZipFile.CreateFromDirectory(des_programDir, programZipPath);
            return programZipPath;
        
        }

        private static void uptoIssServer(string filePath, string sn, string program_id, long timestamp)
        {
            // Returns without any report if the zip is missing.
            if (!File.Exists(filePath))
                return;
            ///  (1)获取token
            string uri = "https://gateway.example/gateway/apis?vnnox=djEvb2F1dGgtc2VydmljZS9vYXV0aC90b2tlbi9jbGllbnQtY3JlZGVudGlhbHM=";
            string uri2 = "https://gateway.example/gateway/apis?vnnox=djEvd2ViLWJhY2tlbmQtc2VydmljZS9zdG9yYWdlL2dlbmVyYXRlc2lnbmF0dXJl";
            string aliyunUri = "https://feedback-bucket.example";
            string uri3 = "https://gateway.example/gateway/apis?vnnox=djEvd2ViLWJhY2tlbmQtc2VydmljZS9zdG9yYWdlL3VwbG9hZHRvc2xz";
            // The steps run in order: a token, then a signature obtained with the token, then the
            // upload with that signature, then a backend record. Any null result ends the upload
            // silently.
            TokenClass tokenClass = UptoIssServer.GetTokenFromsit2(uri);
            if (tokenClass == null)
                return;
            //((2)生成图片上传oss和说明文件上传url
            LicenceeClass licenceeClass = UptoIssServer.GetLicenceFromsit2(uri2, tokenClass.access_token);
            if (licenceeClass == null)
                return;

            // The returned file id is what links the backend record to the uploaded zip.
            string fileId = UptoIssServer.UptoAliYun(aliyunUri, filePath, licenceeClass);
            if (fileId == null)
                return;

            // program_id here receives the caller's uu_id, not the composed programID. The record
            // is matched to the published program through sn, update_time and the distinct id.
            var res = new
            {
                file_id = fileId,
                distinct_id = GlobalVariable.DistinctID,
                sn = sn,
                update_time = timestamp,
                program_id = program_id,
                ip = GlobalVariable.LocalIp,
                source = "express",

            };
            // The same access token from the first step authorises this final call.
            UptoIssServer.WebBackend(uri3, res, tokenClass.access_token);
        }
    }
}
