/*
 * Describes one screen found by a search: its identity (serial, previous serial, alias, key, IP
 * address), its size, the TCP and FTP ports of the main and settings services, the gateway ports,
 * privacy and login state, and which service answered.
 */
namespace Evtavo.Platform.DAL.Player.Access.SysOuter
{
    public class SearchResult
    {
        public string Sn;
        public string oldSn;
        public int ScreenWidth;  //屏幕宽
        public int ScreenHeight;  //屏幕高
        public string ScreenAliasName; //屏幕别名
        public string[] loginedUsernames;
        public bool HasUserLogined;
        public int TcpPort; //tcp端口
        public int FtpPort; //ftp端口
        public int SyssetFtpPort; //ftp端口
        public int SyssetTcpPort; //tcp端口
        public string Key;
        public string IpAddress;
        public string platform;
        public string ProductName;
        public bool Privacy;
        public int TerminalEntrancePortHttps; //网关端口（16674 时走网关）
        public int TerminalEntrancePortWebSocket;
        public Evtavo.Platform.Enums.ConnectAPKNameEnum APKName; //应答的服务

        /// <summary>
        /// Property over the platform field; reading and writing both use that same field.
        /// </summary>
        public string Platform
        {
            get { return platform; }
            set { platform = value; }
        }
    }
}
