using System;
using System.IO;
using System.Threading;
using DaemonService;
using Evtavo.Public.Net.WebSock.Login;
using Xunit;

namespace Evtavo.Tests.P005
{
    // DMN: the program's own DaemonServiceRegister checks in to the daemon on loopback and out again, as its log shows.
    [Collection("Daemon")]
    public class DaemonRegisterTests
    {
        private static readonly string Log = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "VNNOX2.0", "log", "Daemon.log");

        private static bool LogGains(long from, string text)
        {
            for (int i = 0; i < 120; i++)
            {
                try
                {
                    using (var s = new FileStream(Log, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    {
                        s.Position = Math.Min(from, s.Length);
                        if (new StreamReader(s).ReadToEnd().Contains(text)) return true;
                    }
                }
                catch (IOException)
                {
                    // absent, or the daemon is writing it just now
                }
                Thread.Sleep(100);
            }
            return false;
        }

        [Fact]
        public void ProgramChecksInAndOut()
        {
            long start = File.Exists(Log) ? new FileInfo(Log).Length : 0;
            DaemonServer server = new DaemonServer();
            server.Open("127.0.0.1", 8899);
            DaemonServiceRegister.GetInstance().LoginDaemon();
            Assert.True(LogGains(start, "service checkin"));
            DaemonServiceRegister.GetInstance().LogoutDaemon();
            // Only once checked out may the connection drop: the daemon kills a checked-in app whose link closes.
            Assert.True(LogGains(start, "service checkout"));
            server.Close();
        }
    }
}
