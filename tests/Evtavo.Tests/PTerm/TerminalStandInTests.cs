using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using Evtavo.Platform.DAL.Player.Access.Brightness;
using Evtavo.Platform.DAL.Player.Access.Model;
using Evtavo.Platform.DAL.Player.Access.SysOuter;
using Evtavo.Platform.DAL.Player.Access.Session;
using Evtavo.Platform.Gateway;
using Evtavo.Public.Net.Tcp;
using Evtavo.Public.Net.Udp;
using Evtavo.Tests.P022;
using Newtonsoft.Json.Linq;
using Xunit;
using static Evtavo.Tests.PTerm.Answer;

namespace Evtavo.Tests.PTerm
{
    /// <summary>
    /// Tests that run the program against stand-in terminals share the search and gateway ports: one at a time.
    /// </summary>
    [CollectionDefinition("Terminal stand-in", DisableParallelization = true)]
    public class TerminalStandInCollection
    {
    }

    /// <summary>
    /// A stand-in terminal (stubs/TerminalStandIn) in its own process on 127.0.0.1; it ends when its input closes.
    /// </summary>
    public sealed class StandInTerminal : IDisposable
    {
        private readonly Process process;

        public StandInTerminal(params string[] args)
        {
            var exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TerminalStandIn.exe");
            var line = "--stdin end " + string.Join(" ", args);
            bool mono = Type.GetType("Mono.Runtime") != null;
            process = Process.Start(new ProcessStartInfo(mono ? "mono" : exe, mono ? "\"" + exe + "\" " + line : line)
            {
                UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardInput = true
            });
            Assert.Equal("ready", process.StandardOutput.ReadLine());
        }

        public void Dispose()
        {
            process.StandardInput.Close();
            if (!process.WaitForExit(5000)) process.Kill();
        }
    }

    /// <summary>
    /// What ScreenMgmtBLL.CloseSearch does as MainWindow closes, less its Windows-only Thread.DisableComObjectEagerCleanup
    /// (Mono throws): frees port 16601 for the next test's searcher. The tests' program domains are not unloaded, and
    /// of two sockets on the port the newer one does not always get the reply.
    /// </summary>
    internal static class Searcher
    {
        public static void Close(UdpSession searcher)
        {
            var wrappers = (IEnumerable)typeof(UdpSession).GetField("sessionWrappers", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(searcher);
            foreach (var wrapper in wrappers)
                ((UdpClient)wrapper.GetType().GetField("UdpClient").GetValue(wrapper)).Close();
        }
    }

    /// <summary>
    /// Waits up to 10 s for what a call hands to its callback.
    /// </summary>
    internal static class Answer
    {
        public static T Wait<T>(Action<Action<T>> call)
        {
            T result = default(T);
            var done = new ManualResetEventSlim();
            call(r => { result = r; done.Set(); });
            Assert.True(done.Wait(10000));
            return result;
        }
    }

    [Collection("Terminal stand-in")]
    public class TerminalStandInTests
    {
        /// <summary>
        /// The search, in a start of the program of its own (a domain, as P019's), freeing port 16601 at the end.
        /// </summary>
        private static void SearchAll()
        {
            var found = new ConcurrentDictionary<string, SearchResult>();
            var searcher = UdpScreenSearcher.GetInstance(r => found[r.Sn] = r);
            searcher.Start();
            for (int i = 0; i < 20 && !(found.ContainsKey("PT-A") && found.ContainsKey("PT-B")); i++)
            {
                searcher.RequestSearch();
                Thread.Sleep(250);
            }
            Searcher.Close(searcher);
            LocalDatabaseRun.Result(string.Join("|", found.Values.Select(r => string.Join(" ", r.Sn, r.IpAddress, r.TcpPort, r.TerminalEntrancePortHttps, r.Privacy))));
        }

        [Fact]
        public void TwoFoundBySearchOneLoggedInBrightnessReadBackOverTcpAndGateway()
        {
            using (new StandInTerminal("--sn", "PT-A", "--password", "pw-a", "--tcp-port", "16613", "--gateway-port", "16674"))
            using (new StandInTerminal("--sn", "PT-B", "--tcp-port", "16623", "--gateway-port", "0"))
            {
                var found = LocalDatabaseRun.Run(SearchAll).Split('|').Select(line => line.Split(' ')).ToDictionary(f => f[0]);
                Assert.Equal("16623", found["PT-B"][2]);
                var a = found["PT-A"];
                Assert.Equal(new[] { "16613", "16674" }, a.Skip(2).Take(2));

                // TCP: the main session, a wrong and a right password, brightness set and read back.
                var manager = SessionGroupManager.Instance.MainBusinessSessionManager;
                var connected = new ManualResetEventSlim();
                manager.DidConnected = (sn, info) => { if (sn == "PT-A") connected.Set(); };
                manager.ConnectAsync("PT-A", new ConnectionInfo(a[1], 16613), bool.Parse(a[4]));
                Assert.True(connected.Wait(5000));
                try
                {
                    var brightness = new BrightnessAdjust();
                    Assert.Equal(11, Wait<int>(done => brightness.GetScreenBrightness("PT-A", null, e => done(e.ErrorCode))));
                    var login = new LoginManager();
                    Assert.False(Wait<LoginResult>(done => login.TryLogin("PT-A", "admin", "wrong", LoginType.BizLogic, r => done(r.t), null)).AccountValid);
                    Assert.True(Wait<LoginResult>(done => login.TryLogin("PT-A", "admin", "pw-a", LoginType.BizLogic, r => done(r.t), null)).TrySuccess);
                    Wait<object>(done => brightness.SetScreenBrightness("PT-A", 0.4f, r => done(r), null));
                    Assert.Equal(0.4f, Wait<BrightRadio>(done => brightness.GetScreenBrightness("PT-A", r => done(r.t), null)).Radio);

                    // Gateway: no token is refused; the login's token lets a brightness policy be set and read back.
                    var policy = new BrightSolution() { Conditions = new List<Condition>() { new Condition() { Args = new List<float>() { 0.7f } } } };
                    Assert.Equal(39, Wait<int>(done => brightness.SetAdjustSolution("PT-A", policy, null, e => done(e.ErrorCode), a[1], 16674, "")));
                    var token = Wait<string>(done => GatewayHttpRequest.HttpPostRequestAsync(Url.login_Path, a[1], 16674, "",
                        new { sn = "PT-A", username = "admin", password = "pw-a", loginType = 0 }, (data, code) => done((string)JObject.Parse(data)["token"]), null));
                    Wait<object>(done => brightness.SetAdjustSolution("PT-A", policy, r => done(r), null, a[1], 16674, token));
                    var read = Wait<BrightSolution>(done => brightness.GetAdjustSolution("PT-A", r => done(r.t), null, a[1], 16674, token));
                    Assert.Equal(0.7f, read.Conditions[0].Args[0]);
                }
                finally
                {
                    manager.Close("PT-A");
                }
            }
        }
    }
}
