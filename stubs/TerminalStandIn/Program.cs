// Plain stand-in for the LED terminal: start-up and command line.
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;

namespace TerminalStandIn
{
    /// <summary>
    /// mono TerminalStandIn.exe [--address 127.0.0.1] [--sn SN] [--name NAME] [--user admin] [--password 123456]
    ///   [--tcp-port 16603] [--sysset-port 16605] [--gateway-port 16674] [--search-port 16600] [--width 1920] [--height 1080]
    ///   [--product T3] [--platform android] [--ftp-port TCP+1] [--sysset-ftp-port TCP+3] [--stdin end]
    /// A port of 0 leaves that service off (FTP defaults to off without TCP). Several stand-ins share the search port (one search finds them all);
    /// each needs its own TCP ports, and the gateway port (16674, the one the program sends to the gateway) one
    /// stand-in per address. "ready" on stdout once all listen; with --stdin it ends when its standard input closes (so it ends with a test that starts it).
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            var o = new Dictionary<string, string>();
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                o[args[i].TrimStart('-')] = args[i + 1];
            }
            Func<string, string, string> get = (key, def) => o.TryGetValue(key, out var v) ? v : def;
            var terminal = new Terminal
            {
                Sn = get("sn", "SN0000000001"),
                Name = get("name", get("sn", "SN0000000001")),
                User = get("user", "admin"),
                Password = get("password", "123456"),
                Product = get("product", "T3"),
                Platform = get("platform", "android"),
                Width = int.Parse(get("width", "1920")),
                Height = int.Parse(get("height", "1080")),
                TcpPort = int.Parse(get("tcp-port", "16603")),
                SyssetPort = int.Parse(get("sysset-port", "0")),
                GatewayPort = int.Parse(get("gateway-port", "16674")),
            };
            terminal.FtpPort = int.Parse(get("ftp-port", terminal.TcpPort > 0 ? (terminal.TcpPort + 1).ToString() : "0"));
            terminal.SyssetFtpPort = int.Parse(get("sysset-ftp-port", terminal.TcpPort > 0 ? (terminal.TcpPort + 3).ToString() : "0"));
            var address = IPAddress.Parse(get("address", "127.0.0.1"));
            int searchPort = int.Parse(get("search-port", "16600"));

            if (terminal.TcpPort > 0) new TcpServer(terminal).Start(address, terminal.TcpPort);
            if (terminal.SyssetPort > 0) new TcpServer(terminal).Start(address, terminal.SyssetPort);
            if (terminal.GatewayPort > 0) new Gateway(terminal).Start(address, terminal.GatewayPort);
            if (terminal.FtpPort > 0 || terminal.SyssetFtpPort > 0) terminal.FtpRoot = Ftp.Start(address, terminal);
            if (searchPort > 0) new Discovery(terminal).Start(address, searchPort);
            Console.WriteLine("ready");
            Console.Out.Flush();

            if (o.ContainsKey("stdin"))
            {
                Console.In.ReadToEnd();
                return 0;
            }
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
