// 终端协议的命令码（what / action / type），缺失的按调用方与 Contract、001 的 WHAT/ACTION/TYPE 取值补齐，
// 终端替身按同样的值应答。
namespace Evtavo.Platform.DAL.Player.Access
{
    /// <summary>
    /// what：ScreenConfig 为接收卡（WHAT_RECEIVE_CARD），SetSystemConfig 为系统高级设置（WHAT_SYS_ADVANCED）
    /// </summary>
    public enum CommandKind
    {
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
    /// type（TW 是 HDMI 自动拼接的 what，取两个字母 "TW" 的 ASCII，如 WHAT_POST 0x504F "PO"）
    /// </summary>
    public static class CommandType
    {
        public const short TW = 0x5457;
        public const short ScreenConfig = 1;
        public const short FileName = 2;
        public const short VnnoxConfig = 6;
        public const short VpnConfig = 7;
    }
}

namespace Evtavo.Platform.DAL.Player.Access.DefineCommand
{
    public static class Cmd
    {
        public const byte ACTION_SET = Contract.ACTION_SET;
        public const byte ACTION_GET = Contract.ACTION_GET;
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
        public const short SYSSET = Contract.WHAT_TIME_ZONE;
        public const short Jump = Contract.WHAT_SYS_ADVANCED;
    }

    public static class RequestType
    {
        public const byte Set = Contract.ACTION_SET;
        public const byte Get = Contract.ACTION_GET;
        public const byte Execute = Contract.ACTION_START;
    }

    public enum ErrorType
    {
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
        UpgradeInfo = 56,
        Ftp = 59,
        FtpUpgrade = Contract.WHAT_GET_PATH,
    }

    /// <summary>
    /// 请求的 arg
    /// </summary>
    public enum CacheType
    {
        Send = 0,
    }

    public enum RequestError
    {
        Session = Evtavo.Public.Net.Common.StatusCode.ERR_NO_SESSION,
    }
}

namespace Evtavo.Platform.DAL.Player.Access.TaskArray
{
    public enum CommandE : ushort
    {
        任务列表执行任务 = 153,
    }

    /// <summary>
    /// 任务项的 action 对应的网关 HTTP 方法：5 读（GET），4 设（POST），8 更新（PUT）
    /// </summary>
    public enum HttpActionE : byte
    {
        POST = Contract.ACTION_SET,
        GET = Contract.ACTION_GET,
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
}
