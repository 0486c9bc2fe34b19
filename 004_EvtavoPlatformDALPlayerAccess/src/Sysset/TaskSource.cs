namespace Evtavo.Platform.DAL.Player.Access.Sysset
{
    /// <summary>
    /// 重启命令的来源：type 0、platform 1 表示本软件
    /// </summary>
    public class TaskSource
    {
        public int type;
        public int platform;
    }
}
