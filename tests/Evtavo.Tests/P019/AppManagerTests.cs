using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Evtavo.Platform.DAL.Player.Access.App;
using Evtavo.Platform.DAL.Player.Access.Upgrade;
using Evtavo.Platform.DAL.Player.Access.Version;
using Evtavo.Platform.Gateway;
using Evtavo.Tests.PTerm;
using Newtonsoft.Json.Linq;
using Xunit;
using static Evtavo.Tests.PTerm.Answer;

namespace Evtavo.Tests.P019
{
    [Collection("Terminal stand-in")]
    public class AppManagerTests
    {
        // An APK installed (and run) as the emergency channel installs it, listed among the
        // installed and running apps, then stopped.
        [Fact]
        public void AppInstalledListedStopped()
        {
            using (new StandInTerminal("--sn", "PS-C", "--password", "pw-c", "--tcp-port", "16633", "--gateway-port", "16674"))
            {
                // The gateway's login reply is JSON, and its "token" field is kept for the calls
                // below.
                var token = Wait<string>(done => GatewayHttpRequest.HttpPostRequestAsync(Url.login_Path, "127.0.0.1", 16674, "",
                    new { sn = "PS-C", username = "admin", password = "pw-c", loginType = 0 }, (data, code) => done((string)JObject.Parse(data)["token"]), null));
                string apk = Path.Combine(Path.GetTempPath(), "com.example.player.apk");
                // The content is only text, and the package name expected below is this file name
                // without ".apk".
                File.WriteAllText(apk, "apk");
                try
                {
                    // Install reports only through the listener's last callback, whose code is the
                    // result; 0 is expected.
                    var installed = Wait<int>(done => new Installer("127.0.0.1", 16674, token).Install("PS-C", apk,
                        new UpgradeListener(null, null, null, null, null, null, null, (sn, code) => done(code)), true, false));
                    Assert.Equal(0, installed);

                    var apps = new AppManager();
                    Func<bool, string> list = running => Names(apps, "PS-C", running, "127.0.0.1", 16674, token);
                    Assert.Equal("com.example.player", list(false));
                    // Right after the install the package is both installed and running.
                    Assert.Equal("com.example.player", list(true));
                    Wait<object>(done => apps.StopSoftware("PS-C", "com.example.player", r => done(r), e => done(null), null, "127.0.0.1", 16674, token));
                    // Once stopped, no package is running, so the joined list is empty.
                    Assert.Equal("", list(true));
                }
                finally
                {
                    // The temporary APK is deleted even when an assertion above fails.
                    File.Delete(apk);
                }
            }
        }

        /// <summary>
        /// The running or the installed apps' package names, as the emergency page reads them.
        /// </summary>
        internal static string Names(AppManager apps, string sn, bool running, string ip, int port, string token)
        {
            return string.Join(",", Wait<List<SoftwareVersionInfo>>(done =>
            {
                // On error the callback hands null, so Select fails here rather than returning an
                // empty list.
                if (running)
                    apps.GetRunningSoftwareInfo(sn, r => done(r.t), e => done(null), null, ip, port, token);
                else
                    apps.GetInstalledSoftwareInfo(sn, r => done(r.t), e => done(null), null, ip, port, token);
            }).Select(s => s.PackageName));
        }
    }
}
