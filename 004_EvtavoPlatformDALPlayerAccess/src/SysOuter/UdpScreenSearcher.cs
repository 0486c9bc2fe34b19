/*
 * Finds terminals on the local network over UDP. A single instance listens on ListenPort. Requests
 * go to TerminalSearchPort, either as a broadcast or to one address at a time, each with a new
 * sequence number. OnPacketReceived parses each JSON response into a SearchResult, using the
 * sender's address as the terminal's IP, and hands it to the current listener. Responses are not
 * matched to requests by sequence or what, so every valid response reaches the callback.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Evtavo.Platform.Enums;
using Evtavo.Public.Net.Udp;
using Evtavo.Public.Net.WebSock.Entity.Proto;

namespace Evtavo.Platform.DAL.Player.Access.SysOuter
{
    /// <summary>
    /// 局域网搜索终端（001 的 UDP 包：24 字节头 + JSON）。
    /// 请求：发往终端 UDP 16600，type 1（PTYPE_REQUEST），what 1 搜索全部服务 / 2 只搜系统设置服务，
    /// arg 为本机接收应答的端口 16601，无数据。广播到 255.255.255.255，或逐个 IP 发送。
    /// 应答：发往请求方 IP 的 arg 端口，type 2（PTYPE_RESPONSE），what 同请求，数据为 SearchResultParameter 的 JSON
    /// （sn、productName、platform、width、height、aliasName、key、tcpPort、ftpPort、syssetTcpPort、syssetFtpPort、
    /// logined、loginedUsernames、privacy、terminalEntrancePortHttps、terminalEntrancePortWebSocket、apkName）。
    /// 终端地址取应答的来源 IP。
    /// </summary>
    public class UdpScreenSearcher : UdpSession, IScreenSearcher
    {
        public const int TerminalSearchPort = 16600;
        public const int ListenPort = 16601;
        public const short WHAT_SEARCH = 1;
        public const short WHAT_SEARCH_SYSSET = 2;

        private static readonly object lockInstance = new object();
        private static UdpScreenSearcher _instance;
        /// <summary>
        /// Holds only one listener, so a newer caller replaces the older one.
        /// </summary>
        private Action<SearchResult> _onSearched;
        /// <summary>
        /// Incremented with Interlocked, so concurrent requests get distinct numbers; after
        /// int.MaxValue the value wraps to int.MinValue.
        /// </summary>
        private int _sequence;

        private UdpScreenSearcher() : base(ListenPort)
        {
        }

        public static UdpScreenSearcher GetInstance(Action<SearchResult> onSearched)
        {
            lock (lockInstance)
            {
                if (_instance == null)
                {
                    _instance = new UdpScreenSearcher();
                }
                // Runs even when the instance already exists, so the last GetInstance caller
                // receives every later result.
                _instance.SetSearchedListener(onSearched);
                return _instance;
            }
        }

        public void SetSearchedListener(Action<SearchResult> onSearched)
        {
            _onSearched = onSearched;
        }

        public void RequestSearch()
        {
            // arg carries ListenPort so that terminals know which port to answer to.
            BroadcastPacket(TerminalSearchPort, Interlocked.Increment(ref _sequence), (short)PType.PTYPE_REQUEST, WHAT_SEARCH, ListenPort, null, 0);
        }

        public void RequestOnlySysSearch()
        {
            BroadcastPacket(TerminalSearchPort, Interlocked.Increment(ref _sequence), (short)PType.PTYPE_REQUEST, WHAT_SEARCH_SYSSET, ListenPort, null, 0);
        }

        /// <summary>
        /// Sent through the listening sockets, so Start must have run.
        /// </summary>
        public void SearchSingleIP(string ip)
        {
            BroadcastPacketToSingleIP(TerminalSearchPort, Interlocked.Increment(ref _sequence), (short)PType.PTYPE_REQUEST, WHAT_SEARCH, ListenPort, null, 0, ip);
        }

        public void SearchSingleIPs(List<string> ips)
        {
            // Start runs once before the loop, which SearchSingleIP needs.
            Start();
            foreach (string ip in ips)
            {
                SearchSingleIP(ip);
            }
        }

        protected override void OnPacketReceived(int sequence, short type, short what, int arg, byte[] buffer, int offset, int count, string hostName, int port)
        {
            // Requests, including any echo of our own broadcast, and empty payloads are dropped.
            if (type != (short)PType.PTYPE_RESPONSE || buffer == null || count <= 0)
            {
                return;
            }
            SearchResultParameter p;
            try
            {
                // Malformed JSON ends the handling silently; only JsonException is caught.
                p = Newtonsoft.Json.JsonConvert.DeserializeObject<SearchResultParameter>(Encoding.UTF8.GetString(buffer, offset, count));
            }
            catch (JsonException)
            {
                return;
            }
            ConnectAPKNameEnum apkName;
            // If the name is null or unknown, TryParse fails and apkName stays at the enum's
            // default value.
            Enum.TryParse(p.apkName, out apkName);
            _onSearched?.Invoke(new SearchResult()
            {
                Sn = p.sn,
                ScreenWidth = p.width,
                ScreenHeight = p.height,
                ScreenAliasName = p.aliasName,
                loginedUsernames = p.loginedUsernames,
                HasUserLogined = p.logined,
                TcpPort = p.tcpPort,
                FtpPort = p.ftpPort,
                SyssetFtpPort = p.syssetFtpPort,
                SyssetTcpPort = p.syssetTcpPort,
                Key = p.key,
                IpAddress = hostName,
                platform = p.platform,
                ProductName = p.productName,
                Privacy = p.privacy,
                TerminalEntrancePortHttps = p.terminalEntrancePortHttps,
                TerminalEntrancePortWebSocket = p.terminalEntrancePortWebSocket,
                APKName = apkName
            });
        }
    }
}
