using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Evtavo.Platform.BLL.Screen;
using Evtavo.Platform.BLL.Screen.ScreenCtrl.BrightnessAdjusted;
using Evtavo.Platform.BLL.Screen.ScreenCtrl.NetWorkConfigManage;
using Evtavo.Platform.BLL.Screen.ScreenCtrl.RFManager;
using Evtavo.Platform.DAL.Player.Access.AdvancedFeature;
using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Platform.DAL.Player.Access.Model;
using Evtavo.Platform.DAL.Player.Access.Network;
using Evtavo.Platform.DAL.Player.Access.RF;
using Evtavo.Platform.DAL.Player.Access.ScreenPower;
using Evtavo.Platform.DAL.Player.Access.Session;
using Evtavo.Platform.DAL.Player.Access.SysOuter;
using Evtavo.Platform.DAL.Player.Access.Sysset;
using Evtavo.Platform.Gateway;
using Evtavo.Platform.DAL.Player.Access.ScreenProperties;
using Evtavo.Platform.Model.Bll.ScreenControl;
using Evtavo.Public.Net.Tcp;
using Evtavo.Tests.PTerm;
using Newtonsoft.Json.Linq;
using Xunit;
using static Evtavo.Tests.PTerm.Answer;

namespace Evtavo.Tests.P006
{
    // J06.*: each control page's value set and read back through the BLL (or DAL) its view model
    // calls, against the stand-in terminal (the view models themselves hold WPF types Mono cannot load).
    [Collection("Terminal stand-in")]
    public class ScreenCtrlPageTests
    {
        private static ScreenProtoModel Terminal(string sn, int port, string token)
        {
            var screen = new ScreenProtoModel() { Sn = sn, Ip = "127.0.0.1", Alias = sn, TerminalEntrancePortHttps = port, token = token };
            ScreenProtoStore.GetInstance().Screenlist.Add(screen);
            return screen;
        }

        // Gateway pages: colour temperature (Tag 7), brightness mode (Tag 1), video output mode (Tag 2),
        // screen on/off plan (Tag 4), Ethernet (Tag 11) and RF settings (Tag 15).
        [Fact]
        public void GatewayPagesReadBackWhatTheySet()
        {
            using (new StandInTerminal("--sn", "P6-GW", "--password", "pw", "--tcp-port", "16633", "--gateway-port", "16674"))
            {
                var token = Wait<string>(done => GatewayHttpRequest.HttpPostRequestAsync(Url.login_Path, "127.0.0.1", 16674, "",
                    new { sn = "P6-GW", username = "admin", password = "pw", loginType = 0 }, (data, code) => done((string)JObject.Parse(data)["token"]), null));
                var screen = Terminal("P6-GW", 16674, token);

                // ColorTemperatureBLL waits on GlobalVariable (WPF-typed, not loadable under Mono): its DAL calls.
                var colour = new ScreenProperties();
                Assert.NotNull(Wait<object>(done => colour.SetColorTemperature("P6-GW", 5600, r => done(r), e => done(null), "127.0.0.1", 16674, token)));
                Assert.Equal("5600", Wait<ModelColorTemperature>(done => colour.GetColorTemperature("P6-GW", r => done(r.t), e => done(null), "127.0.0.1", 16674, token)).ToString());

                var brightness = new BrightnessAdjustBLL();
                Assert.True(Wait<bool>(done => brightness.SetBrightnessAdjustmentModel(screen, BrightnessAdjustModel.AUTO, (ok, r) => done(ok))));
                Assert.Equal(BrightnessAdjustModel.AUTO, Wait<BrightnessAdjustModel>(done => brightness.GetBrightnessAdjustmentModel(screen, done, null)));

                var video = VideoSourceBLL.GetInstance();
                Assert.Equal(1, video.SetVideoSouthMode("P6-GW", VideoSouthModes.CUSTOM));
                Assert.Equal(VideoSouthModes.CUSTOM, video.GetVideoSouthMode("P6-GW").mode);

                // PowerOnOffBLL (003) is not built yet: the DAL calls it makes.
                var plan = new AdvanceFeatureManager.PowerOnOffInfo() { enable = true };
                plan.policyList.Add(new AdvanceFeatureManager.PowerOnOffData() { action = "CLOSE", enable = true, cron = new[] { "0 0 22 ? * *" } });
                var advanced = new AdvanceFeatureManager();
                Assert.NotNull(Wait<object>(done => advanced.SetPowerOnOff("P6-GW", plan, r => done(r), e => done(null), null, "127.0.0.1", 16674, token)));
                Assert.Equal("CLOSE", Wait<AdvanceFeatureManager.PowerOnOffInfo>(done => advanced.GetPowerOnOff("P6-GW", r => done(r.t), e => done(null), null, "127.0.0.1", 16674, token)).policyList.Single().action);

                var network = new NetWorkConfigBLL();
                var ethernet = new EthernetConfiguration() { Name = "eth0", Gateway = "192.0.2.1",
                    Address = new EthernetIPAndMask() { Enabled = true, Static = true, IPAndMask = new IPAndMask() { IP = "192.0.2.7", Subnetmask = "255.255.255.0" } } };
                Assert.NotNull(Wait<object>(done => network.SetEthernetInfo("P6-GW", new List<EthernetConfiguration>() { ethernet }, r => done(r), e => done(null))));
                var readEthernet = Wait<List<EthernetConfiguration>>(done => network.GetEthernetInfo("P6-GW", r => done(r.t), e => done(null)));
                Assert.Equal("192.0.2.7", readEthernet.Single().Address.IPAndMask.IP);
                Assert.True(readEthernet.Single().Address.Static);

                var rf = new RFManagerBLL();
                Assert.True(Wait<bool>(done => rf.SetRFInfo("P6-GW", new RFManageInfo() { Enable = true, Address = 9, Channel = 3, GroupID = "G1" }, (ok, r) => done(ok))));
                var task = Wait<RequestData>(done => rf.GetRFInfo("P6-GW", r => done(r.t), e => done(null))).TaskArray.Single();
                var readRf = ((JObject)task.Data).ToObject<RFManageInfo>();
                Assert.Equal(new object[] { true, 9, 3, "G1" }, new object[] { readRf.Enable, readRf.Address, readRf.Channel, readRf.GroupID });
            }
        }

        // TCP pages: time zone (Tag 5), timed reboot (Tag 6) and screen on/off now (Tag 3).
        [Fact]
        public void TcpPagesReadBackWhatTheySet()
        {
            using (new StandInTerminal("--sn", "P6-TCP", "--password", "pw", "--tcp-port", "16643", "--gateway-port", "0"))
            {
                var manager = SessionGroupManager.Instance.MainBusinessSessionManager;
                var connected = new ManualResetEventSlim();
                manager.DidConnected = (sn, info) => { if (sn == "P6-TCP") connected.Set(); };
                manager.ConnectAsync("P6-TCP", new ConnectionInfo("127.0.0.1", 16643), false);
                Assert.True(connected.Wait(5000));
                try
                {
                    Assert.True(Wait<LoginResult>(done => new LoginManager().TryLogin("P6-TCP", "admin", "pw", LoginType.BizLogic, r => done(r.t), null)).TrySuccess);

                    var sysset = new Sysset();
                    Assert.True(Wait<bool>(done => sysset.SetZone("P6-TCP", "Asia/Tokyo", () => done(true), (m, c) => done(false))));
                    Assert.Equal("Asia/Tokyo", Wait<string>(done => sysset.GetZone("P6-TCP", done, (m, c) => done(null))));

                    // RebootBLL waits on GlobalVariable (WPF-typed): the DAL calls it makes.
                    var plan = new AdvanceFeatureManager.RebootData();
                    plan.conditions.Add(new AdvanceFeatureManager.Corn() { enable = true, cron = new[] { "0 30 3 ? * 1,7" } });
                    var advanced = new AdvanceFeatureManager();
                    Assert.NotNull(Wait<object>(done => advanced.SetReboot("P6-TCP", plan, r => done(r), e => done(null), "127.0.0.1", 0, "")));
                    var read = Wait<AdvanceFeatureManager.RebootData>(done => advanced.GetReboot("P6-TCP", r => done(r.t), e => done(null), "127.0.0.1", 0, ""));
                    Assert.Equal("0 30 3 ? * 1,7", read.conditions.Single().cron.Single());

                    var power = new ScreenPower();
                    Assert.True(Wait<bool>(done => power.SetManualScreenState("P6-TCP", ScreenState.CLOSE, r => done(true), e => done(false))));
                    Assert.Equal(ScreenState.CLOSE.ToString(), Wait<string>(done => power.GetManualScreenState("P6-TCP", r => done(r.t), e => done(null))));
                }
                finally
                {
                    manager.Close("P6-TCP");
                }
            }
        }
    }
}
