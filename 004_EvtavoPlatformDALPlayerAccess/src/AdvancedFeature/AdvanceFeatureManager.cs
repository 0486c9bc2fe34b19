/*
 * Sends the terminal's advanced commands through TerminalRequest.Send. These cover reboot policy
 * and execution, factory reset, output port, media clearing, OTG USB, resolutions and video
 * source, the 485 port, play services, SSH and monitor page, the screen power schedule and log
 * paths. Send uses the HTTPS gateway when port is 16674 and otherwise queues a TCP request on a
 * session of that terminal. Each public method fixes the what/action/type triple, the gateway
 * method and path and the body object, then adapts the caller's callbacks. Overloads without
 * ip/port/token pass port -1, so they always use TCP. The class keeps no instance state, and
 * PowerSetAndGetMethod alone queues its own request instead of calling Send.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Platform.DAL.Player.Access.Model;
using Evtavo.Platform.DAL.Player.Access.Session;
using Evtavo.Platform.Gateway;
using Evtavo.Platform.Hub;
using Evtavo.Public.Net.Tcp;
using static Evtavo.Platform.DAL.Player.Access.Common.TerminalRequest;

namespace Evtavo.Platform.DAL.Player.Access.AdvancedFeature
{
    /// <summary>
    /// 终端高级功能。每个命令：网关端口（16674）走 HTTPS 网关的 Url 路径，其他端口走主业务会话的 TCP 命令：
    /// what 22（WHAT_SYS_ADVANCED）：type 1 重启（5 读策略、4 设策略、9 立即执行）、2 恢复出厂、4 输出口、5 清媒体、6 OTG USB、7 当前分辨率、8 支持的分辨率、10 485 串口、11 播放服务、12 SSH/监控网页；
    /// what 39（WHAT_VIDEO_CONTROL）：type 3 自定义分辨率、4 推荐分辨率、5 南向模式、6 切换信源、7 缩放、8 显示信息；
    /// what 31（WHAT_SCREEN_POWER）type 2 定时开关屏；what 53（WHAT_LOG）type 2 运行日志、3 系统日志的 FTP 路径。
    /// action 5 读、4 设、9 执行。不带 ip/port/token 的形式走 TCP。
    /// </summary>
    public class AdvanceFeatureManager : IAdvanceFeatureManager
    {
        /// <summary>
        /// Short aliases for the Contract codes keep the Send calls below on one line; changing one
        /// changes every command that uses it.
        /// </summary>
        private const short WHAT_ADVANCED = Contract.WHAT_SYS_ADVANCED;
        private const short WHAT_VIDEO = Contract.WHAT_VIDEO_CONTROL;
        /// <summary>
        /// EXECUTE is the START action byte, so the reboot execute and the play-service start share
        /// the same action value.
        /// </summary>
        private const byte GET = Contract.ACTION_GET;
        private const byte SET = Contract.ACTION_SET;
        private const byte EXECUTE = Contract.ACTION_START;
        /// <summary>
        /// The log what code is the only one written here as a literal rather than taken from
        /// Contract.
        /// </summary>
        private const short WHAT_LOG = 53;

        #region 数据
        /// <summary>
        /// 一条定时重启规则
        /// </summary>
        public class Corn
        {
            /// <summary>
            /// enable and cron are serialized under these lower-case member names as written.
            /// </summary>
            public bool enable { get; set; }
            public string[] cron { get; set; }

            /// <summary>
            /// IsSelected is skipped both when writing and when reading, so it lives only on the
            /// client object and is false again on every policy read from the terminal.
            /// </summary>
            [JsonIgnore]
            public bool IsSelected { get; set; }
        }

        /// <summary>
        /// 定时重启策略
        /// </summary>
        public class RebootData
        {
            /// <summary>
            /// Because type and source are field initializers, every RebootData, including one the
            /// caller builds for SetReboot, goes out with type REBOOT and this source unless
            /// overwritten. conditions starts empty, so a policy with no rules sends an empty list
            /// rather than null.
            /// </summary>
            public string type = "REBOOT";
            public Source source = new Source(PlatFormType.Nova_PlatForm, PlatForm.ComputerTerminal);
            public List<Corn> conditions = new List<Corn>();
        }

        /// <summary>
        /// 一条定时开关屏规则：action 为 OPEN 或 CLOSE
        /// </summary>
        public class PowerOnOffData
        {
            public string action { get; set; }
            public string[] cron { get; set; }
            public bool enable { get; set; }
        }

        /// <summary>
        /// 定时开关屏策略
        /// </summary>
        public class PowerOnOffInfo
        {
            public string type = "SCREENPOWER";
            public Source source = new Source(PlatFormType.Nova_PlatForm, PlatForm.ComputerTerminal);
            /// <summary>
            /// enable has no initializer, so a freshly built PowerOnOffInfo sends enable false
            /// until the caller sets it.
            /// </summary>
            public bool enable;
            public List<PowerOnOffData> policyList = new List<PowerOnOffData>();
        }

        /// <summary>
        /// 485 串口状态：value 1 启用，2 不启用
        /// </summary>
        public class SensorBoard
        {
            /// <summary>
            /// The value is held as a double, so a reply of 1 arrives as 1.0; compare against 1 and
            /// 2 with that in mind.
            /// </summary>
            public double value;
        }

        /// <summary>
        /// 要读取状态的服务类型（如 SSH、MonitorWeb）
        /// </summary>
        public class GetServiceStatusData
        {
            /// <summary>
            /// This list of service type names is the request body of GetSshAndMonitorWeb and goes
            /// out as {"value":[...]}.
            /// </summary>
            public List<string> value;
        }

        /// <summary>
        /// 各服务的开关状态
        /// </summary>
        public class ServiceStatusObj
        {
            public class ServiceStatus
            {
                /// <summary>
                /// The JsonProperty names bind these members to the lower-case keys, so an object
                /// read by GetSshAndMonitorWeb can be sent back unchanged through
                /// SetSshAndMonitorWeb.
                /// </summary>
                [JsonProperty("type")]
                public string Type { get; set; }

                [JsonProperty("state")]
                public int State { get; set; }

                [JsonProperty("persisted")]
                public bool Persisted { get; set; }
            }

            /// <summary>
            /// serviceStatus is the single top-level key; a reply without it leaves ServiceStatuss
            /// null, so check before iterating.
            /// </summary>
            [JsonProperty("serviceStatus")]
            public List<ServiceStatus> ServiceStatuss { get; set; }
        }

        /// <summary>
        /// HDMI 输入源的约束
        /// </summary>
        public class HdmiInfo
        {
            public int load;
            public string algorithmType;
            public int pixelUpperLimit;
            public int maxWidth;
            public int maxHeight;
            public int minWidth;
            public int minHeight;
            public int sourceDepth;
            public int colorSpace;
        }

        /// <summary>
        /// 旋转与显示信息（/terminal/core/v1/rotation/display/info 的应答，字段原样转交调用方）
        /// </summary>
        public class DisplayInfo
        {
            /// <summary>
            /// With no declared properties, every member of the display-info reply is collected
            /// into Fields as a JToken keyed by its name, and the caller reads values by key.
            /// </summary>
            [JsonExtensionData]
            public IDictionary<string, Newtonsoft.Json.Linq.JToken> Fields { get; set; }
        }

        public class VideoSouthMode
        {
            /// <summary>
            /// Body and reply shape of video type 5: {"mode":...} in both directions, read by
            /// GetVideoSouthMode and written by SetVideoSouthMode.
            /// </summary>
            public VideoSouthModes mode;
        }

        public class VideoZoomDate
        {
            /// <summary>
            /// Reply shape of GetVideoZoom; SetOnOrCloseZoom sends the same scaleMode key through
            /// the private ScaleData.
            /// </summary>
            public int scaleMode;
        }

        /// <summary>
        /// The private classes below only shape one-key JSON bodies; for example ValueData with
        /// value 1 becomes {"value":1}.
        /// </summary>
        private class DisplayModelData
        {
            public DisPlayModels displayModel;
        }

        private class ValueData
        {
            public int value;
        }

        private class SourceData
        {
            public int source;
        }

        private class ScaleData
        {
            public int scaleMode;
        }

        private class AppData
        {
            public string name;
        }

        private class ReasonData
        {
            public string reason;
        }

        /// <summary>
        /// Body of the reboot execute command used by Reboot and EmergencyReboot. type is fixed to
        /// REBOOT, and conditions stays null when the caller gives none.
        /// </summary>
        private class RebootExecuteData
        {
            public string type = "REBOOT";
            public Upgrade.TaskSource source;
            public string action;
            public string reason;
            public string[] conditions;
        }
        #endregion

        #region IAdvanceFeatureManager
        /// <summary>
        /// The interface overloads pass an empty ip and token and port -1, which never equals the
        /// gateway port, so they always queue a TCP request. The USB pair also pins the main
        /// business session instead of the Sysset default of the longer overloads.
        /// </summary>
        public IRequest GetUSBState(string sn, Action<ResultInfo<USBState>> onSucess, Action<ResultInfo<object>> onError, object obj = null)
        {
            return GetUSBState(sn, onSucess, onError, "", -1, "", obj, LoginType.BizLogic);
        }

        public IRequest SetUSBState(string sn, bool enable, Action<ResultInfo<object>> onSucess, Action<ResultInfo<object>> onError, object obj = null)
        {
            return SetUSBState(sn, enable, onSucess, onError, "", -1, "", obj, LoginType.BizLogic);
        }

        /// <summary>
        /// Send's session defaults to BizLogic, so output state, clear-media and reset go over the
        /// main business TCP session.
        /// </summary>
        public IRequest GetOutputState(string sn, Action<ResultInfo<TerminalOutputState>> onSucess, Action<ResultInfo<object>> onError, object obj = null)
        {
            return Send<object, TerminalOutputState>(sn, WHAT_ADVANCED, GET, Contract.TYPE_HDMI_OUTPUT, "GET", Url.GetDVIandHDMI, null, onSucess, onError, obj, "", -1, "");
        }

        public IRequest SetOutputState(string sn, OutputState state, Action<ResultInfo<object>> onSucess, Action<ResultInfo<object>> onError, object obj = null)
        {
            return Send<TerminalOutputState, object>(sn, WHAT_ADVANCED, SET, Contract.TYPE_HDMI_OUTPUT, "PUT", Url.SwitchDVIandHDMI,
                new TerminalOutputState() { State = state }, onSucess, onError, obj, "", -1, "");
        }

        /// <summary>
        /// The body is null and port is -1, so this is a TCP SET of the clear-media type with no
        /// data object.
        /// </summary>
        public IRequest ClearAllMedia(string sn, Action<ResultInfo<object>> onSucess, Action<ResultInfo<object>> onError, object obj = null)
        {
            return Send<object, object>(sn, WHAT_ADVANCED, SET, Contract.TYPE_CLEAR_ALL_MEDIAS, "POST", Url.nvClearAllMedias, null, onSucess, onError, obj, "", -1, "");
        }

        /// <summary>
        /// The reason string travels as the single member of ReasonData.
        /// </summary>
        public IRequest Reset(string sn, string reason, Action<ResultInfo<object>> onSucess, Action<ResultInfo<object>> onError, object obj = null)
        {
            return Send<ReasonData, object>(sn, WHAT_ADVANCED, SET, Contract.TYPE_RESET, "POST", Url.Reset, new ReasonData() { reason = reason }, onSucess, onError, obj, "", -1, "");
        }

        public IRequest GetResolution(string sn, DisPlayModels models, Action<ResultInfo<string>> onSucess, Action<ResultInfo<object>> onError, object obj = null)
        {
            return GetResolution(sn, models, onSucess, onError, obj, "", -1, "");
        }

        public IRequest SetResolution(string sn, ResulutionData resolutionData, Action<ResultInfo<object>> onSucess, Action<ResultInfo<object>> onError, object obj = null)
        {
            return SetResolution(sn, resolutionData, onSucess, onError, obj, "", -1, "");
        }

        public IRequest GetSupportedResolution(string sn, DisPlayModels model, Action<ResultInfo<List<string>>> onSucess, Action<ResultInfo<object>> onError, object obj = null)
        {
            return GetSupportedResolution(sn, model, onSucess, onError, obj, "", -1, "");
        }

        /// <summary>
        /// Forwards with port -1, so an interface caller's reboot always runs over TCP on the main
        /// business session.
        /// </summary>
        public IRequest Reboot(string sn, RebootPatameter parameter, Action<ResultInfo<object>> onSucess, Action<ResultInfo<object>> onError, object obj = null)
        {
            return Reboot(sn, parameter, onSucess, onError, "", -1, "", obj);
        }
        #endregion

        #region USB、485、播放服务（应急页：TCP 走系统设置会话，同 EmergencyReboot）、SSH
        /// <summary>
        /// The longer USB overloads default to the Sysset session, so an emergency page reaches the
        /// terminal over its system-settings link; pass BizLogic to use the main link instead.
        /// </summary>
        public IRequest GetUSBState(string sn, Action<ResultInfo<USBState>> onSucess, Action<ResultInfo<object>> onError, string ip, int port, string token, object obj = null,
            LoginType session = LoginType.Sysset)
        {
            return Send<object, USBState>(sn, WHAT_ADVANCED, GET, Contract.TYPE_OTG_USB_MODE, "GET", Url.nvGetOTGUSBState, null, onSucess, onError, obj, ip, port, token, session);
        }

        public IRequest SetUSBState(string sn, bool enable, Action<ResultInfo<object>> onSucess, Action<ResultInfo<object>> onError, string ip, int port, string token, object obj = null,
            LoginType session = LoginType.Sysset)
        {
            // enable is wrapped in USBState as IsEnable and sent as the PUT body over the gateway
            // or as the SET payload over TCP.
            return Send<USBState, object>(sn, WHAT_ADVANCED, SET, Contract.TYPE_OTG_USB_MODE, "PUT", Url.nvSetOTGUSBState,
                new USBState() { IsEnable = enable }, onSucess, onError, obj, ip, port, token, session);
        }

        /// <summary>
        /// The SensorBoard read comes to onSuccess in both t and obj (callers read obj).
        /// </summary>
        public IRequest GetEnable485Port(string sn, Action<ResultInfo<object>> onSuccess, Action<ResultInfo<object>> onError, object obj, string ip, int port, string token)
        {
            // On success the caller's obj is replaced by the reply and comes back only through
            // onError. Over the gateway, a reply that fails to parse becomes an error with code -1
            // before this lambda runs.
            return Send<object, SensorBoard>(sn, WHAT_ADVANCED, GET, 10, "GET", Url.GetEnable485Port, null,
                r => onSuccess?.Invoke(new ResultInfo<object>() { t = r.t, obj = r.t, Sn = sn }), onError, obj, ip, port, token, LoginType.Sysset);
        }

        /// <summary>
        /// portValue 1 启用，2 不启用
        /// </summary>
        public IRequest SetEnable485Port(string sn, int portValue, Action<ResultInfo<object>> onSuccess, Action<ResultInfo<object>> onError, object obj, string ip, int port, string token)
        {
            // portValue is sent untouched, so a value other than 1 or 2 reaches the terminal as
            // given.
            return Send<ValueData, object>(sn, WHAT_ADVANCED, SET, 10, "PUT", Url.SetEnable485Port, new ValueData() { value = portValue }, onSuccess, onError, obj, ip, port, token, LoginType.Sysset);
        }

        /// <summary>
        /// 播放服务名 → 是否在运行
        /// </summary>
        public IRequest GetPlayServiceState(string sn, Action<ResultInfo<Dictionary<string, bool>>> onSuccess, Action<ResultInfo<object>> onError, object obj, string ip, int port, string token)
        {
            // Over the gateway the reply is deserialized straight into the dictionary, so a member
            // that cannot become a bool ends the call in onError with code -1.
            return Send<object, Dictionary<string, bool>>(sn, WHAT_ADVANCED, GET, 11, "GET", Url.GetPlayServiceState, null, onSuccess, onError, obj, ip, port, token, LoginType.Sysset);
        }

        /// <summary>
        /// operate true 启动、false 停止（TCP 用 action 9 / 11）
        /// </summary>
        public IRequest SetPlayServiceState(string sn, string appName, bool operate, Action<ResultInfo<object>> onSuccess, Action<ResultInfo<object>> onError, object obj, string ip, int port, string token)
        {
            // The body is the same {"name":...} for start and stop; only the action byte and the
            // gateway path change with operate.
            return Send<AppData, object>(sn, WHAT_ADVANCED, operate ? Contract.ACTION_START : Contract.ACTION_STOP, 11, "POST",
                operate ? Url.SetPlayServiceStateStart : Url.SetPlayServiceStateStop, new AppData() { name = appName }, onSuccess, onError, obj, ip, port, token, LoginType.Sysset);
        }

        /// <summary>
        /// This read uses POST over the gateway, carrying the list of types as the body. Errors are
        /// flattened to (description, code), obj is null, and TCP uses the default main business
        /// session.
        /// </summary>
        public IRequest GetSshAndMonitorWeb(string sn, GetServiceStatusData data, Action<ServiceStatusObj> onSuccess, Action<string, int> onError, string ip, int port, string token)
        {
            return Send<GetServiceStatusData, ServiceStatusObj>(sn, WHAT_ADVANCED, GET, 12, "POST", Url.GetSshAndMonitorWeb, data,
                r => onSuccess?.Invoke(r.t), e => onError?.Invoke(e.Description, e.ErrorCode), null, ip, port, token);
        }

        public IRequest SetSshAndMonitorWeb(string sn, ServiceStatusObj status, Action onSuccess, Action<string, int> onError, string ip, int port, string token)
        {
            // On success the reply is dropped and onSuccess takes no argument; errors are
            // flattened as in the read.
            return Send<ServiceStatusObj, object>(sn, WHAT_ADVANCED, SET, 12, "PUT", Url.SetSshAndMonitorWeb, status,
                r => onSuccess?.Invoke(), e => onError?.Invoke(e.Description, e.ErrorCode), null, ip, port, token);
        }
        #endregion

        #region 重启
        public IRequest GetReboot(string sn, Action<ResultInfo<RebootData>> onSuccess, Action<ResultInfo<object>> onError, string ip, int port, string token, object obj = null)
        {
            // Reads the reboot policy with the GET action. Over the gateway the reply fills a new
            // RebootData, so type and source keep their initializer values when the reply lacks
            // them.
            return Send<object, RebootData>(sn, WHAT_ADVANCED, GET, Contract.TYPE_REBOOT, "GET", Url.nvGetReBootTask, null, onSuccess, onError, obj, ip, port, token);
        }

        public IRequest SetReboot(string sn, RebootData data, Action<ResultInfo<object>> onSuccess, Action<ResultInfo<object>> onError, string ip, int port, string token, object obj = null)
        {
            // 定时重启策略写在 GetReboot 读的路径（nvSetReBootTask 是立即重启）
            return Send<RebootData, object>(sn, WHAT_ADVANCED, SET, Contract.TYPE_REBOOT, "PUT", Url.nvGetReBootTask, data, onSuccess, onError, obj, ip, port, token);
        }

        public IRequest Reboot(string sn, RebootPatameter parameter, Action<ResultInfo<object>> onSuccess, Action<ResultInfo<object>> onError, string ip, int port, string token, object obj = null)
        {
            // parameter must not be null, since its members are read before any request is built.
            // action is the ToString text of ExecutionType; for an enum that is the member name,
            // as with IMMEDIATELY in EmergencyReboot.
            var data = new RebootExecuteData()
            {
                source = parameter.Source,
                action = parameter.ExecutionType.ToString(),
                reason = parameter.RebootReason,
                conditions = parameter.Conditions
            };
            return Send<RebootExecuteData, object>(sn, WHAT_ADVANCED, EXECUTE, Contract.TYPE_REBOOT, "POST", Url.nvSetReBootTask, data, onSuccess, onError, obj, ip, port, token);
        }

        /// <summary>
        /// 经系统设置（应急）通道立即重启：TCP 走系统设置会话
        /// </summary>
        public IRequest EmergencyReboot(string sn, Action<ResultInfo<object>> onSuccess, Action<ResultInfo<object>> onError, string ip, int port, string token)
        {
            // A new TaskSource, the IMMEDIATELY name and the fixed reason Emergency make up the
            // body; conditions stays null and no obj is echoed to the callbacks.
            var data = new RebootExecuteData() { source = new Upgrade.TaskSource(), action = nameof(Upgrade.ExecutionType.IMMEDIATELY), reason = "Emergency" };
            return Send<RebootExecuteData, object>(sn, WHAT_ADVANCED, EXECUTE, Contract.TYPE_REBOOT, "POST", Url.nvSetReBootTask, data, onSuccess, onError, null, ip, port, token, LoginType.Sysset);
        }
        #endregion

        #region 定时开关屏
        /// <summary>
        /// ip, port and token default to the TCP form, so omitting them sends the screen power
        /// command on the main business session.
        /// </summary>
        public IRequest GetPowerOnOff(string sn, Action<ResultInfo<PowerOnOffInfo>> onSuccess, Action<ResultInfo<object>> onError, object obj = null, string ip = "", int port = -1, string token = "")
        {
            return Send<object, PowerOnOffInfo>(sn, Contract.WHAT_SCREEN_POWER, GET, Contract.TYPE_POLICY, "GET", Url.nvGetScreenPowerPolicy, null, onSuccess, onError, obj, ip, port, token);
        }

        /// <summary>
        /// The whole PowerOnOffInfo, including type and source from its initializers, is written
        /// each time, so the terminal receives the full rule list on every set.
        /// </summary>
        public IRequest SetPowerOnOff(string sn, PowerOnOffInfo info, Action<ResultInfo<object>> onSuccess, Action<ResultInfo<object>> onError, object obj = null, string ip = "", int port = -1, string token = "")
        {
            return Send<PowerOnOffInfo, object>(sn, Contract.WHAT_SCREEN_POWER, SET, Contract.TYPE_POLICY, "PUT", Url.nvSetScreenPowerPolicy, info, onSuccess, onError, obj, ip, port, token);
        }
        #endregion

        #region 日志
        /// <summary>
        /// With TOut string the reply text is handed over unparsed, so the FTP path is whatever
        /// text the terminal returns; obj is fixed to null.
        /// </summary>
        public IRequest GetRunningLogFtpPath(string sn, Action<ResultInfo<string>> onSuccess, Action<ResultInfo<object>> onError, string ip, int port, string token)
        {
            return Send<object, string>(sn, WHAT_LOG, GET, 2, "GET", Url.GetRunningLogFtpPath, null, onSuccess, onError, null, ip, port, token);
        }

        /// <summary>
        /// Same as the running log but with type 3 and the system-log path.
        /// </summary>
        public IRequest GetSysLogFtpPath(string sn, Action<ResultInfo<string>> onSuccess, Action<ResultInfo<object>> onError, string ip, int port, string token)
        {
            return Send<object, string>(sn, WHAT_LOG, GET, 3, "GET", Url.GetSystemLogFtpPath, null, onSuccess, onError, null, ip, port, token);
        }
        #endregion

        #region 分辨率与信源
        public IRequest GetResolution(string sn, DisPlayModels models, Action<ResultInfo<string>> onSucess, Action<ResultInfo<object>> onError, object obj, string ip, int port, string token)
        {
            // Over the gateway the display model goes into the query string as its integer; a
            // model whose value is 1 gives GetResolution?displayModel=1. Over TCP the same model
            // is the payload. The ResulutionData reply is reduced to ResolutionValue, which is
            // null when the reply is null.
            return Send<DisplayModelData, ResulutionData>(sn, WHAT_ADVANCED, GET, Contract.TYPE_CURRENT_RESOLUTION, "GET", Url.GetResolution + "?displayModel=" + (int)models,
                new DisplayModelData() { displayModel = models }, r => onSucess?.Invoke(new ResultInfo<string>() { t = r.t?.ResolutionValue, obj = r.obj, Sn = r.Sn }), onError, obj, ip, port, token);
        }

        public IRequest SetResolution(string sn, ResulutionData resolutionData, Action<ResultInfo<object>> onSucess, Action<ResultInfo<object>> onError, object obj, string ip, int port, string token)
        {
            // The ResulutionData is sent whole with PUT or SET, and onSucess receives the reply
            // text as t.
            return Send<ResulutionData, object>(sn, WHAT_ADVANCED, SET, Contract.TYPE_CURRENT_RESOLUTION, "PUT", Url.SetResolution, resolutionData, onSucess, onError, obj, ip, port, token);
        }

        public IRequest GetSupportedResolution(string sn, DisPlayModels model, Action<ResultInfo<List<string>>> onSucess, Action<ResultInfo<object>> onError, object obj, string ip, int port, string token)
        {
            // Uses the same query-plus-payload scheme as GetResolution, but the reply must be a
            // JSON array of strings or the gateway path reports error -1.
            return Send<DisplayModelData, List<string>>(sn, WHAT_ADVANCED, GET, Contract.TYPE_SUPPORTED_RESOLUTION, "GET", Url.GetSupportedResolution + "?displayModel=" + (int)model,
                new DisplayModelData() { displayModel = model }, onSucess, onError, obj, ip, port, token);
        }

        public IRequest SetCustomResolution(string sn, CustomResolution resolution, Action<ResultInfo<object>> onSuccess, Action<ResultInfo<object>> onError, object obj, string ip, int port, string token)
        {
            // A custom resolution uses the video what with type 3 and PUT, and the reply is passed
            // as text.
            return Send<CustomResolution, object>(sn, WHAT_VIDEO, SET, 3, "PUT", Url.SetCustomResolution, resolution, onSuccess, onError, obj, ip, port, token);
        }

        public IRequest SetRecCustomResolution(string sn, RecCustomResolution resolution, Action<ResultInfo<RecCustomResolution>> onSuccess, Action<ResultInfo<object>> onError, object obj, string ip, int port, string token)
        {
            // The recommended form uses type 4 with POST and reads a RecCustomResolution back from
            // the reply.
            return Send<RecCustomResolution, RecCustomResolution>(sn, WHAT_VIDEO, SET, 4, "POST", Url.SetRecCustomResolution, resolution, onSuccess, onError, obj, ip, port, token);
        }

        public IRequest GetVideoSouthMode(string sn, Action<ResultInfo<VideoSouthMode>> onSuccess, Action<ResultInfo<object>> onError, object obj, string ip, int port, string token)
        {
            return Send<object, VideoSouthMode>(sn, WHAT_VIDEO, GET, 5, "GET", Url.GetVideoSouthMode, null, onSuccess, onError, obj, ip, port, token);
        }

        public IRequest SetVideoSouthMode(string sn, VideoSouthModes mode, Action<ResultInfo<object>> onSuccess, Action<ResultInfo<object>> onError, object obj, string ip, int port, string token)
        {
            // mode is wrapped as {"mode":...}, the same shape GetVideoSouthMode reads.
            return Send<VideoSouthMode, object>(sn, WHAT_VIDEO, SET, 5, "PUT", Url.SetVideoSouthMode, new VideoSouthMode() { mode = mode }, onSuccess, onError, obj, ip, port, token);
        }

        public IRequest SwitchSource(string sn, int sourceNum, Action<ResultInfo<object>> onSuccess, Action<ResultInfo<object>> onError, object obj, string ip, int port, string token)
        {
            // sourceNum is sent as given; no range is checked here.
            return Send<SourceData, object>(sn, WHAT_VIDEO, SET, 6, "PUT", Url.SwitchSource, new SourceData() { source = sourceNum }, onSuccess, onError, obj, ip, port, token);
        }

        public IRequest GetVideoZoom(string sn, Action<ResultInfo<VideoZoomDate>> onSuccess, Action<ResultInfo<object>> onError, object obj, string ip, int port, string token)
        {
            // The zoom read shares type 7 with SetOnOrCloseZoom and differs only by action and
            // path.
            return Send<object, VideoZoomDate>(sn, WHAT_VIDEO, GET, 7, "GET", Url.GetVideoZoom, null, onSuccess, onError, obj, ip, port, token);
        }

        /// <summary>
        /// onSuccess gets the terminal's reply text.
        /// </summary>
        public IRequest SetOnOrCloseZoom(string sn, int status, Action<object> onSuccess, Action<ResultInfo<object>> onError, object obj, string ip, int port, string token)
        {
            // onSuccess receives only r.t, so sn and obj are dropped on success but kept in
            // onError.
            return Send<ScaleData, object>(sn, WHAT_VIDEO, SET, 7, "PUT", Url.SetOnOrCloseZoom, new ScaleData() { scaleMode = status },
                r => onSuccess?.Invoke(r.t), onError, obj, ip, port, token);
        }

        public IRequest GetScreenDisplayInfo(string sn, Action<ResultInfo<DisplayInfo>> onSuccess, Action<ResultInfo<object>> onError, object obj, string ip, int port, string token)
        {
            // DisplayInfo collects whatever members the reply has, so added fields pass through to
            // the caller without changes here.
            return Send<object, DisplayInfo>(sn, WHAT_VIDEO, GET, 8, "GET", Url.GetScreenDisplayInfo, null, onSuccess, onError, obj, ip, port, token);
        }
        #endregion

        /// <summary>
        /// 集线器转来的原始命令：按其 what/action/type 把 JsonData 原样发到该终端的主业务会话，应答文本作为 t。
        /// </summary>
        public IRequest PowerSetAndGetMethod(TProtocol item, Action<ResultInfo<object>> onSuccess, Action<ResultInfo<object>> onError)
        {
            // JsonData goes out as text exactly as given, and the reply text comes back unparsed
            // with only Sn set; the success code is ignored.
            var request = new StringRequest(item.What, item.Action, item.Type, 0, item.JsonData,
                (text, code) => onSuccess?.Invoke(new ResultInfo<object>() { t = text, Sn = item.Sn }),
                (text, code) => onError?.Invoke(new ResultInfo<object>() { Sn = item.Sn, ErrorCode = code, Description = text }));
            // This always uses the main business session and never the gateway, whatever the
            // TProtocol describes.
            RequestQueue queue = SessionGroupManager.Instance.MainBusinessSessionManager.GetRequestQueue(item.Sn);
            if (queue == null)
            {
                // Without a session, onError runs synchronously before the method returns null, so
                // no later callback follows.
                onError?.Invoke(new ResultInfo<object>() { Sn = item.Sn, ErrorCode = SysDefine.ERROR_NO_SESSION, Description = "PowerSetAndGetMethod() no session." });
                return null;
            }
            queue.Add(request);
            return request;
        }
    }
}
