using System.Threading;
using Evtavo.Platform.BLL.Screen;
using Evtavo.Platform.Enums;
using Evtavo.Platform.Gateway;
using Evtavo.Platform.Model.Bll.ScreenManagement;
using Evtavo.Tests.P022;
using Evtavo.Tests.PTerm;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Evtavo.Tests.P003
{
    // J03.2 / J03.4: a found terminal on the gateway port is logged in through ScreenMgmtBLL (the login's token
    // kept on the terminal model, its state LOGIN), then renamed with that token: the name is read and sent back
    // changed. (The alias saved after success follows a WPF message box, which Mono cannot compile.)
    [Collection("P022 local database")]
    public class ScreenMgmtTests
    {
        [Fact]
        public void LoggedInOverTheGatewayAndRenamed()
        {
            using (new StandInTerminal("--sn", "P3-A", "--password", "pw-3", "--tcp-port", "16633", "--gateway-port", "16674"))
            {
                Assert.Equal("AllSuccess True LOGIN Hall", LocalDatabaseRun.Run(LoginAndRename));
            }
        }

        private static void LoginAndRename()
        {
            var model = new ScreenProtoModel("P3-A", "127.0.0.1", 1920, 1080, "Lobby", "admin", "pw-3", 16633, 16674,
                ScreenStateEnum.OFFLINE, "", null, false, 16602, 16603, 16601, 0) { TerminalEntrancePortHttps = 16674 };
            ScreenProtoStore.GetInstance().Screenlist.Add(model);
            var bll = new ScreenMgmtBLL();
            var logged = new ManualResetEventSlim();
            var result = ConnectFailedResultEnum.Unknow;
            bll.ConnectScreenWithPW(model, model.Passwd, (sn, r, remain, description, code) => { result = r; logged.Set(); });
            logged.Wait(10000);

            // The terminal holds its name where the program reads it.
            GatewayHttpRequest.HttpPutRequestAsync(Url.GetScreenUserInfo, "127.0.0.1", 16674, model.token,
                new { aliasName = "Lobby", registerAddress = new { address = "", city = "", country = "", county = "", province = "" } }, null, null).Wait();
            bll.Rename("P3-A", "Hall", s => { });
            string sent = null;
            for (int i = 0; i < 50 && sent == null; i++)
            {
                Thread.Sleep(100);
                GatewayHttpRequest.HttpGetRequestAsync(Url.nvModifyUserInfo, "127.0.0.1", 16674, model.token,
                    (d, c) => sent = d == "" ? null : (string)JObject.Parse(d)["aliasName"], null).Wait();
            }
            LocalDatabaseRun.Result($"{result} {!string.IsNullOrEmpty(model.token)} {model.State} {sent}");
        }
    }
}
