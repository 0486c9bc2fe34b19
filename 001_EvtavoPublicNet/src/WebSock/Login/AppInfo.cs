/*
 * Plain data carriers. AppInfo describes the running program for daemon login and logout, and
 * UpdateInfo names an upgrade file, a working directory and a version.
 */
using Evtavo.Public.Net.WebSock.Entity;
using Evtavo.Public.Net.Tcp;
using Newtonsoft.Json;


namespace Evtavo.Public.Net.WebSock.Login
{
    /// <summary>
    /// 包含app名称，路径,pid和运行参数
    /// </summary>
    public class AppInfo
    {
        //进程id
        public int pid;
        //app路径
        public string path;
        public string name;
        public string arguments;
        public string platform;
    }

    public class UpdateInfo
    {
        public string upgradeFilePath;
        public string workingDirectory;
        public string version;
    }
}
