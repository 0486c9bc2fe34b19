using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Evtavo.Platform.DAL.Player.Access.App;
using Evtavo.Platform.DAL.Player.Access.Upgrade;
using Evtavo.Platform.Global;
using Evtavo.Platform.BLL.Screen;
using Evtavo.Platform.BLL.Screen.ScreenCtrl.Upgrade;
using Evtavo.Platform.DAL.Player.Access.AdvancedFeature;
using Evtavo.Platform.DAL.Player.Access.Common;
using UdpScreenSearcher = Evtavo.Platform.DAL.Player.Access.SysOuter.UdpScreenSearcher;
using Evtavo.Platform.Enums;
using Evtavo.Platform.Gateway;
using Evtavo.Platform.Model.Bll.ScreenManagement;
using Evtavo.ViPlex.Express.Views.ViewModel;
using Evtavo.ViPlex.Express.Views.ViewModel.Model;
using Evtavo.Tests.P019;
using Evtavo.Tests.P022;
using Evtavo.Tests.PTerm;
using Newtonsoft.Json.Linq;
using Xunit;
using static Evtavo.Tests.PTerm.Answer;

namespace Evtavo.Tests.P012
{
    [Collection("Terminal stand-in")]
    public class EmergencyChannelTests
    {
        // A known terminal that answers the settings search can be connected there (LOGOUT on that
        // channel); it logs in on the settings channel alone, the page's first read-back gets the USB state, the RS-485
        // state (not in use) and the play service, and its play service, USB and RS-485 toggles go over that session and
        // read back; over the gateway, with the token of that login (not logged in on the list). Over TCP an APK installed
        // as the page installs it is listed, run, stopped and uninstalled; an absent one does not run.
        [Theory]
        [InlineData("0", "LOGOUT True LOGIN|False 2 True>False|True 1|0 com.example.emergency;com.example.emergency;;;19")]
        [InlineData("16674", "LOGOUT True LOGIN|False 2 True>False|True 1")]
        public void ConnectedOverTheSettingsChannelAndTogglesReadBack(string gatewayPort, string expected)
        {
            using (new StandInTerminal("--sn", "PE-A", "--password", "pw-e", "--tcp-port", "16633", "--sysset-port", "16635", "--gateway-port", gatewayPort))
            {
                Assert.Equal(expected, LocalDatabaseRun.Run(ConnectToggleReadBack));
            }
        }

        // A selected screen that is offline and already has a failure row keeps that one row.
        [Fact]
        public void OfflineScreenWithAFailureRowIsNotListedTwice()
        {
            var rows = new List<ScreenSetResult>() { new ScreenSetResult() { Name = "T1", Ip = "10.0.0.5", Reason = "timeout" } };
            var screens = new List<ScreenProtoModel>() { new ScreenProtoModel() { Alias = "T1", Ip = "10.0.0.5", State = ScreenStateEnum.OFFLINE } };
            new MutiSetResultViewModel().AddNotOnlineScreen(rows, screens);
            Assert.Equal("timeout", string.Join(",", rows.Select(x => x.Reason)));
        }

        // An APK install that the user aborts while its upload runs (over FTP, or the gateway) stops the upload and reports
        // the transfer failed; nothing is installed.
        [Theory]
        [InlineData("0")]
        [InlineData("16674")]
        public void InstallAbortedDuringItsUploadStopsIt(string gatewayPort)
        {
            using (new StandInTerminal("--sn", "PE-B", "--password", "pw-e", "--tcp-port", "16633", "--gateway-port", gatewayPort))
            {
                string token = gatewayPort == "0" ? "" : Wait<string>(done => GatewayHttpRequest.HttpPostRequestAsync(Url.login_Path, "127.0.0.1", 16674, "",
                    new { sn = "PE-B", username = "admin", password = "pw-e", loginType = 0 }, (data, code) => done((string)JObject.Parse(data)["token"]), null));
                FtpChannelInfoManager.Instance.Update("PE-B", new FtpChannelInfoItem("127.0.0.1", "16634", "16636", DataUtil.GetFTPPassword("PE-B", ""), false));
                string apk = Path.Combine(Path.GetTempPath(), "com.example.aborted.apk");
                File.WriteAllBytes(apk, new byte[1 << 20]);
                try
                {
                    var installer = new Installer("127.0.0.1", int.Parse(gatewayPort), token);
                    Assert.Equal("failed", Wait<string>(done => installer.Install("PE-B", apk, new UpgradeListener((file, length) => installer.Abort(),
                        null, null, null, error => done("failed"), null, null, (sn, code) => done("installed " + code)), false, false)));
                }
                finally
                {
                    File.Delete(apk);
                }
            }
        }

        private static void ConnectToggleReadBack()
        {
            new ScreenProtoModel("PE-A", "127.0.0.1", 1920, 1080, "Gate", "admin", null, 16635, 16633, ScreenStateEnum.LOGIN, "", null, false, 16636, 16635, 16634, 0);
            var store = ScreenProtoStore.GetInstance();
            store.SortEnum = SortEnum.ASC;
            store.LoadScreenlist();
            var screen = store.GetScreen("PE-A");
            // The page's list refresh.
            for (int i = 0; i < 20 && screen.SysScreenState != ScreenStateEnum.LOGOUT; i++)
            {
                new ScreenMgmtBLL().SearchSys();
                Thread.Sleep(250);
            }
            var found = screen.SysScreenState;
            // The terminal list's next search update lists it with its gateway port, not logged in (no password kept).
            new ScreenMgmtBLL().Search();
            for (int i = 0; i < 20 && screen.State != ScreenStateEnum.LOGOUT; i++)
                Thread.Sleep(250);

            var connecter = new SystemConnecter();
            bool connected = Wait<bool>(done =>
            {
                connecter.CompleteEvent += (sn, isSuc, description) => done(isSuc);
                connecter.Connect("PE-A", "admin", "pw-e");
            });
            var m = new AdvanceFeatureManager();
            Func<USBState> readUsb = () => Wait<USBState>(done => m.GetUSBState("PE-A", r => done(r.t), e => done(null), screen.Ip, screen.TerminalEntrancePortHttps, screen.token));
            var first = readUsb();
            Func<double?> readRs485 = () => Wait<AdvanceFeatureManager.SensorBoard>(done => m.GetEnable485Port("PE-A", r => done(r.obj as AdvanceFeatureManager.SensorBoard),
                e => done(null), null, screen.Ip, screen.TerminalEntrancePortHttps, screen.token))?.value;
            var firstRs485 = readRs485();
            Func<string> readService = () => string.Join(",", Wait<Dictionary<string, bool>>(done => m.GetPlayServiceState("PE-A", r => done(r.t), e => done(null),
                null, screen.Ip, screen.TerminalEntrancePortHttps, screen.token)).Where(x => x.Key.ToLower().Contains("playservice")).Select(x => x.Value));
            var service = readService();
            Wait<ResultInfo<object>>(done => m.SetPlayServiceState("PE-A", "com.example.playservice", false, done, done, null, screen.Ip, screen.TerminalEntrancePortHttps, screen.token));
            service += ">" + readService();
            Wait<ResultInfo<object>>(done => m.SetUSBState("PE-A", true, done, done, screen.Ip, screen.TerminalEntrancePortHttps, screen.token));
            Wait<ResultInfo<object>>(done => m.SetEnable485Port("PE-A", 1, done, done, null, screen.Ip, screen.TerminalEntrancePortHttps, screen.token));
            var usb = readUsb();
            var rs485 = readRs485();
            var apps = screen.TerminalEntrancePortHttps == 0 ? "|" + InstallRunStopUninstall(screen) : "";
            Searcher.Close(UdpScreenSearcher.GetInstance(null));
            LocalDatabaseRun.Result($"{found} {connected} {screen.SysScreenState}|{first?.IsEnable} {firstRs485} {service}|{usb?.IsEnable} {rs485}{apps}");
        }

        /// <summary>
        /// The install's result and the installed apps, then the running apps after run, stop and uninstall (;), then the
        /// uninstalled app's run: its result code.
        /// </summary>
        private static string InstallRunStopUninstall(ScreenProtoModel screen)
        {
            FtpChannelInfoManager.Instance.Update(screen.Sn, new FtpChannelInfoItem(screen.Ip, screen.FtpPort.ToString(), screen.SyssetFtpPort.ToString(),
                DataUtil.GetFTPPassword(screen.Sn, screen.Key), screen.IsPrivacy));
            string apk = Path.Combine(Path.GetTempPath(), "com.example.emergency.apk");
            File.WriteAllText(apk, "apk");
            try
            {
                var installed = Wait<int>(done => new Installer(screen.Ip, screen.TerminalEntrancePortHttps, screen.token).Install(screen.Sn, apk,
                    new UpgradeListener(null, null, null, null, null, null, null, (sn, code) => done(code)), false, false));
                var apps = new AppManager();
                Func<bool, string> list = running => AppManagerTests.Names(apps, screen.Sn, running, screen.Ip, 0, screen.token);
                var steps = new List<string>() { installed + " " + list(false) };
                foreach (Action<Action<ResultInfo<object>>> step in new Action<Action<ResultInfo<object>>>[]
                {
                    done => apps.RunSoftware(screen.Sn, "com.example.emergency", done, done, null, screen.Ip, 0, screen.token),
                    done => apps.StopSoftware(screen.Sn, "com.example.emergency", done, done, null, screen.Ip, 0, screen.token),
                    done => apps.UnInstallSoftware(screen.Sn, "com.example.emergency", done, done, null, screen.Ip, 0, screen.token)
                })
                {
                    Wait(step);
                    steps.Add(list(true));
                }
                steps.Add(list(false) + Wait<ResultInfo<object>>(done => apps.RunSoftware(screen.Sn, "com.example.emergency", done, done, null, screen.Ip, 0, screen.token)).ErrorCode);
                return string.Join(";", steps);
            }
            finally
            {
                File.Delete(apk);
            }
        }
    }
}
