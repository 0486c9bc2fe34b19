using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using DaemonService;
using Evtavo.Public.Net.WebSock.Login;
using Xunit;

namespace Evtavo.Tests.P005
{
    // DMN: the program's own DaemonServiceRegister checks in to the daemon on loopback, once also past its 5 s retry
    // (the watchdog kills an app that logs in twice from one port), and out again, as the daemon's log shows.
    [Collection("Daemon")]
    public class DaemonRegisterTests
    {
        private static readonly string Log = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "VNNOX2.0", "log", "Daemon.log");

        /// <summary>Read by another process: under Mono, a handle this process holds on the log makes the daemon's writes fail.</summary>
        private static string LogSince(long from)
        {
            var tail = new ProcessStartInfo("tail", "-c +" + (from + 1) + " \"" + Log + "\"") { UseShellExecute = false, RedirectStandardOutput = true };
            using (Process p = Process.Start(tail))
            {
                string text = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return text;
            }
        }

        private static bool LogGains(long from, string text)
        {
            for (int i = 0; i < 300; i++)
            {
                if (LogSince(from).Contains(text)) return true;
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
            Thread.Sleep(6000);
            Assert.DoesNotContain("already exist", LogSince(start));
            DaemonServiceRegister.GetInstance().LogoutDaemon();
            // Only once checked out may the connection drop: the daemon kills a checked-in app whose link closes.
            Assert.True(LogGains(start, "service checkout"));
            server.Close();
        }
    }
}
