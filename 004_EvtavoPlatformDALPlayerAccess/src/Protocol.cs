// 终端协议的命令码（what / action / type），缺失的按调用方与 Contract、001 的 WHAT/ACTION/TYPE 取值补齐，
// 终端替身按同样的值应答。
namespace Evtavo.Platform.DAL.Player.Access
{
    /// <summary>
    /// what：ScreenConfig 为接收卡（WHAT_RECEIVE_CARD），SetSystemConfig 为系统高级设置（WHAT_SYS_ADVANCED）
    /// </summary>
    public enum CommandKind
    {
        /// <summary>
        /// Values are taken from Contract, so a change there changes what is sent without any edit
        /// here.
        /// </summary>
        SetSystemConfig = Contract.WHAT_SYS_ADVANCED,
        ScreenConfig = Contract.WHAT_RECEIVE_CARD,
    }

    /// <summary>
    /// action
    /// </summary>
    public enum DataAction
    {
        Set = Contract.ACTION_SET,
        Get = Contract.ACTION_GET,
    }

    /// <summary>
    /// type（TW 是 HDMI 自动拼接的 what，取两个字母 "TW" 的 ASCII，如 WHAT_POST 0x504F "PO"）。
    /// 接收卡：2 屏参（TYPE_SCREEN_PROPERTY）、4 接收卡文件（TYPE_TYPE_RECV_CRAD_FILE）；
    /// 系统高级设置 22 下 1–13 已用，Vnnox 与 VPN 取 14、15。
    /// </summary>
    public static class CommandType
    {
        /// <summary>
        /// Unlike the other members, TW is a what value that sits among the type constants.
        /// </summary>
        public const short TW = 0x5457;
        public const short ScreenConfig = Contract.TYPE_SCREEN_PROPERTY;
        public const short FileName = Contract.TYPE_TYPE_RECV_CRAD_FILE;
        /// <summary>
        /// The literals 14 and 15 are the only entries here that are not taken from Contract.
        /// </summary>
        public const short VnnoxConfig = 14;
        public const short VpnConfig = 15;
    }
}

namespace Evtavo.Platform.DAL.Player.Access.DefineCommand
{
    public static class Cmd
    {
        public const byte ACTION_SET = Contract.ACTION_SET;
        public const byte ACTION_GET = Contract.ACTION_GET;
        /// <summary>
        /// Used where a request needs an arg of zero.
        /// </summary>
        public const short ARG_ZERO = 0;
    }
}

namespace Evtavo.Platform.DAL.Player.Access.Sysset
{
    /// <summary>
    /// 系统设置会话的 what：SYSSET 为时间与时区（WHAT_TIME_ZONE），Jump 为重启（WHAT_SYS_ADVANCED，type 1 重启、3 清用户数据后重启）
    /// </summary>
    public static class RequestPID
    {
        /// <summary>
        /// Both constants are what values for requests on the system-settings session.
        /// </summary>
        public const short SYSSET = Contract.WHAT_TIME_ZONE;
        public const short Jump = Contract.WHAT_SYS_ADVANCED;
    }

    public static class RequestType
    {
        public const byte Set = Contract.ACTION_SET;
        public const byte Get = Contract.ACTION_GET;
        /// <summary>
        /// Execute is the action for commands that run something, such as the restart under Jump.
        /// </summary>
        public const byte Execute = Contract.ACTION_START;
    }

    public enum ErrorType
    {
        /// <summary>
        /// This error code has the same number as the session layer's no-session status, so the two
        /// compare as equal after a cast.
        /// </summary>
        RequestNoSession = Evtavo.Public.Net.Common.StatusCode.ERR_NO_SESSION,
    }
}

namespace Evtavo.Platform.DAL.Player.Access.Common
{
    /// <summary>
    /// 16605 会话（SessionGroupManager2）上的 what
    /// </summary>
    public enum ClassID
    {
        File = Contract.WHAT_FILE,
        CheckOnlineUpgrade = Contract.WHAT_UPDATE,
        Screen = Contract.WHAT_SCREEN_ATTRIBUTE,
        /// <summary>
        /// UpgradeInfo and Ftp are literal numbers, while the other members are taken from
        /// Contract.
        /// </summary>
        UpgradeInfo = 56,
        Ftp = 59,
        FtpUpgrade = Contract.WHAT_GET_PATH,
    }

    /// <summary>
    /// 请求的 arg
    /// </summary>
    public enum CacheType
    {
        /// <summary>
        /// Send is the only arg value defined here, and it is 0.
        /// </summary>
        Send = 0,
    }

    public enum RequestError
    {
        Session = Evtavo.Public.Net.Common.StatusCode.ERR_NO_SESSION,
    }

    /// <summary>
    /// 各管理器报告的错误码：无会话皆为会话层的 ERR_NO_SESSION（18）
    /// </summary>
    public enum ErrorCode
    {
        /// <summary>
        /// ERROR_NO_SESSION and NotConnected share one value, so converting that number back to a
        /// name may give either of them.
        /// </summary>
        ERROR_NO_SESSION = Evtavo.Public.Net.Common.StatusCode.ERR_NO_SESSION,
        NotConnected = Evtavo.Public.Net.Common.StatusCode.ERR_NO_SESSION,
    }

    /// <summary>
    /// 结果原因码（ErrorCodeInfo 资源按此取文字）：与会话层的 StatusCode 同号
    /// </summary>
    public enum ErrorCodeEnum
    {
        TimeOut = Evtavo.Public.Net.Common.StatusCode.ERR_TIMEOUT,
    }

    /// <summary>
    /// 任务列表（CommandT）任务项的 action：手动固态电源配置按读（5）取
    /// </summary>
    public enum CommandModel : byte
    {
        /// <summary>
        /// The underlying type is byte, so ACTION_GET must fit in a byte for this to compile.
        /// </summary>
        MANUAL_SolidPower = Contract.ACTION_GET,
    }

    public enum ERROR_NO
    {
        NO_SESSION = Evtavo.Public.Net.Common.StatusCode.ERR_NO_SESSION,
    }

    public enum ResultError
    {
        eSessionNoFindErrorCode = Evtavo.Public.Net.Common.StatusCode.ERR_NO_SESSION,
    }

    public enum CommonErrorCode
    {
        /// <summary>
        /// This member maps to the generic ERROR status rather than to the no-session status.
        /// </summary>
        CEC_METHOD_FAILED = Evtavo.Public.Net.Common.StatusCode.ERROR,
    }

    public enum EmErrorCode
    {
        NOT_CONNECTED = Evtavo.Public.Net.Common.StatusCode.ERR_NO_SESSION,
    }

    /// <summary>
    /// WiFi（WHAT_WIFI）、热点（WHAT_WIFI_AP）、移动网络（WHAT_MOBILE_NETWORK）命令的 what
    /// </summary>
    public static class RequestObject
    {
        /// <summary>
        /// The Wi-Fi hotspot and Wi-Fi entries are separate what values, so hotspot settings are
        /// not sent through the Wi-Fi what.
        /// </summary>
        public const short WifiAp = Contract.WHAT_WIFI_AP;
        public const short Wifi = Contract.WHAT_WIFI;
        public const short Network = Contract.WHAT_MOBILE_NETWORK;
    }

    public static class RequestCommand
    {
        public const byte Add = Contract.ACTION_ADD;
        public const byte Set = Contract.ACTION_SET;
        public const byte Get = Contract.ACTION_GET;
    }

    public static class WifiAction
    {
        /// <summary>
        /// The members of WifiAction are type values sent under the Wifi what.
        /// </summary>
        public const byte WIFI_STATE = Contract.TYPE_ENABLED;
        public const byte WIFI_FORGET_NETWORK = Contract.TYPE_FORGET;
        public const byte WIFI_CONNECT = Contract.TYPE_CONNECT;
        public const byte WIFI_DISCONNECT = Contract.TYPE_DISCONNECT;
        public const byte WIFI_SCANRESULT = Contract.TYPE_SCANRESULT;
    }

    public static class WifiApAction
    {
        /// <summary>
        /// Shares TYPE_CONFIGURATION with ClientMobileNetworkCfg; only the what tells the two
        /// requests apart.
        /// </summary>
        public const byte WIFIAP_ACCOUNT = Contract.TYPE_CONFIGURATION;
    }

    public static class MobileNetworkAction
    {
        public const byte ClientMobileNetworkCfg = Contract.TYPE_CONFIGURATION;
        public const byte HardwareExisted = Contract.TYPE_EXISTED;
    }

    /// <summary>
    /// 以太网、采集、校正等命令的 type（操作）与 arg（对象选择）
    /// </summary>
    public static class chkOperType
    {
        /// <summary>
        /// These are plain literals 1 to 3 and are not taken from Contract.
        /// </summary>
        public const byte CHK_OPER_GET = 1;
        public const byte CHK_OPER_SET = 2;
        public const byte CHK_OPER_UPLOAD = 3;
    }

    public static class chkObjSelType
    {
        /// <summary>
        /// Declared as short because it is passed as the arg, which selects the object of the
        /// command.
        /// </summary>
        public const short CHK_OBJ_SEL_GLOBAL = 0;
    }

    /// <summary>
    /// 亮度：what 24（WHAT_SCREEN_BRIGHTNESS）自动亮度、26（WHAT_ENV_BRIGHTNESS）环境亮度统计
    /// </summary>
    public static class SysServerMainManageType
    {
        public const short AUTO_BRIGHT = Contract.WHAT_SCREEN_BRIGHTNESS;
        public const short AMBIENT_BRIGTH_STATISTICS = Contract.WHAT_ENV_BRIGHTNESS;
    }

    public static class SysServerTransferType
    {
        public const byte Set = Contract.ACTION_SET;
        public const byte Fetch = Contract.ACTION_GET;
    }

    public enum SysServerAutoBright
    {
        STATUS = Contract.TYPE_POLICY,
        MODEL = Contract.TYPE_MODE,
        /// <summary>
        /// BR_QUOTIENT is a literal and is not taken from Contract.
        /// </summary>
        BR_QUOTIENT = 4,
    }

    public enum SysServerAmbientBrightStatistics
    {
        BRIGHT = 1,
    }

    /// <summary>
    /// what：字体（WHAT_FONT 51）、任务数组（153，同 CommandE）
    /// </summary>
    public enum JobType
    {
        JTYPE_FONT_MANAGEMENT = 51,
        /// <summary>
        /// Must stay equal to CommandE's member, which has the same value 153.
        /// </summary>
        JTYPE_ARRAY_TASK = 153,
    }

    public enum ArrayTaskType
    {
        ARRAY_TASK_COMMON = 0,
    }

    /// <summary>
    /// 字体命令的 action：5 读路径（type 0）或字体列表（type 1），8 更新，3 删除
    /// </summary>
    public enum FontManagementType
    {
        /// <summary>
        /// Delete, read and update are the three actions a font request can carry.
        /// </summary>
        FM_DELETE_FONT = Contract.ACTION_DELETE,
        FM_GET_FONT_UPDATE_PATH = Contract.ACTION_GET,
        FM_UPDATE_FONT = Contract.ACTION_UPDATE,
    }

    /// <summary>
    /// 射频（LoRa）授权：请求的 what 与应答通知的 action 同在一组
    /// </summary>
    public enum RFMessageType
    {
        /// <summary>
        /// The values run 0x70 to 0x74, with requests and notifications alternating.
        /// </summary>
        RF_GET_HARDWAREINFO_REQUEST = 0x70,
        RF_DELIVERING_HARDWAREINFO_NOTIFICATION = 0x71,
        RF_DELIVERING_AUTHORIZATIONINFO_REQUEST = 0x72,
        RF_DELIVERING_AUTHORIZATION_NOTIFICATION = 0x73,
        RF_GET_AUTHORIZATIONINFO_REQUEST = 0x74,
    }

    public enum SystemMessageType
    {
        /// <summary>
        /// LoraManager casts this value to short and sends it as the what of its LoRa-existence
        /// request.
        /// </summary>
        SYSTEM_GET_RFINFO_REQUEST = 0x80,
    }
}

namespace Evtavo.Platform.DAL.Player.Access.ScreenProperties
{
    /// <summary>
    /// LCT 会话：what（功能）、action（查询 5 / 设置 4 / 命令 1 / 添加 2）、type
    /// </summary>
    public enum LbFunCode
    {
        LOGIN = Contract.WHAT_LOGIN,
        BID_INFO = Contract.WHAT_SCREEN_USER_INFO,
        WHITE_BALANCE = Contract.WHAT_COLOR_TEMPERATURE,
        SCREEN_PROPERTY = Contract.WHAT_SCREEN_ATTRIBUTE,
        HAVE_MONITOR = Contract.WHAT_MONITOR,
    }

    public enum LbCommandCode
    {
        /// <summary>
        /// COMMAND maps to ACTION_MODIFY, not to any action named command.
        /// </summary>
        COMMAND = Contract.ACTION_MODIFY,
        SET = Contract.ACTION_SET,
        QUERY = Contract.ACTION_GET,
    }

    public enum LbCommandType
    {
        GET_LED_SCREEN_CONFIGRATION = 1,
        /// <summary>
        /// GET and SET share the value 1, so only the action tells them apart, and converting 1
        /// back to a name may give either of them.
        /// </summary>
        SET_LED_SCREEN_CONFIGRATION = 1,
        GET_LED_MODEL = 2,
        ACCEPT_RECIEVE_CARD = 3,
        BID_INFO = 4,
        PASSWORD = 5,
    }
}

namespace Evtavo.Platform.DAL.Player.Access.TaskArray
{
    public enum CommandE : ushort
    {
        /// <summary>
        /// The underlying type is ushort, and this value matches JTYPE_ARRAY_TASK.
        /// </summary>
        任务列表执行任务 = 153,
    }

    /// <summary>
    /// 任务项的 action 对应的网关 HTTP 方法：5 读（GET），4 设（POST），8 更新（PUT）
    /// </summary>
    public enum HttpActionE : byte
    {
        POST = Contract.ACTION_SET,
        GET = Contract.ACTION_GET,
        /// <summary>
        /// PUT is the only entry that maps to ACTION_UPDATE.
        /// </summary>
        PUT = Contract.ACTION_UPDATE,
    }

    /// <summary>
    /// 任务项的 status：1 成功，2 失败（errorCode 有效）
    /// </summary>
    public enum TaskArrayStateE : byte
    {
        OK = 1,
        ERROR = 2,
    }

    public enum EvtavoECode
    {
        /// <summary>
        /// Has the same number as the session layer's no-session status.
        /// </summary>
        SN获取连接为空 = Evtavo.Public.Net.Common.StatusCode.ERR_NO_SESSION,
    }

    /// <summary>
    /// 等待的标志值：接口回调成功一次即为 1
    /// </summary>
    public enum WaitE : byte
    {
        /// <summary>
        /// Declared as byte, so it compares directly with byte flags.
        /// </summary>
        接口等待类型 = 1,
    }
}

namespace Evtavo.Platform.DAL.Player.Access.RF
{
    /// <summary>
    /// LORA_SYNC 任务的 action：5 读配置、4 下发配置
    /// </summary>
    public enum SyncAction : byte
    {
        /// <summary>
        /// These actions mirror HttpActionE's POST and GET values for the same actions.
        /// </summary>
        UpdateConfig = Contract.ACTION_SET,
        GetConfig = Contract.ACTION_GET,
    }
}
