/*
 * Drives the screen-control BLL and DAL classes that the control pages call, against a
 * StandInTerminal process that each test starts with its own serial number and ports, and that is
 * disposed when its using block ends. A terminal is reached in one of two ways. Over its HTTPS
 * gateway, with a token from a gateway login, or over the main TCP business session that
 * LogInOverTcp opens. Terminal puts a ScreenProtoModel into the process-wide ScreenProtoStore
 * before the calls that are given only a serial number. Each test sets a value, reads it back and
 * compares the two. Any TCP or sysset session a test opens is closed in its finally block. The
 * Collection attributes keep the tests of each named collection from running in parallel, as xUnit
 * does for one collection.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using Evtavo.Platform.BLL.Screen;
using Evtavo.Platform.BLL.ScreenControl;
using Evtavo.Platform.BLL.Screen.ScreenCtrl.BrightnessAdjusted;
using Evtavo.Platform.BLL.Screen.ScreenCtrl.NetWorkConfigManage;
using Evtavo.Platform.BLL.Screen.ScreenCtrl.RFManager;
using Evtavo.Platform.DAL.Player.Access.AdvancedFeature;
using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Platform.DAL.Player.Access.Model;
using Evtavo.Platform.DAL.Player.Access.Network;
using Evtavo.Platform.DAL.Player.Access.PlaySolution;
using Evtavo.Platform.DAL.Player.Access.RF;
using Evtavo.Platform.DAL.Player.Access.ScreenPower;
using Evtavo.Platform.DAL.Player.Access.Session;
using Evtavo.Platform.DAL.Player.Access.SysOuter;
using Evtavo.Platform.DAL.Player.Access.Sysset;
using Evtavo.Platform.DAL.Player.Access.TaskArray;
using Evtavo.Platform.DAL.Player.Access;
using Evtavo.Platform.Gateway;
using Evtavo.Platform.DAL.Player.Access.ScreenProperties;
using Evtavo.Platform.Model.Bll.ScreenControl;
using Evtavo.Platform.Model.Data.ScreenContrl;
using Evtavo.Platform.Source.Bll.ScreenControl;
using Evtavo.Public.Net.Ftp;
using Evtavo.Public.Net.Tcp;
using Evtavo.Platform.Global;
using Evtavo.Tests.PTerm;
using Newtonsoft.Json.Linq;
using Xunit;
using static Evtavo.Tests.PTerm.Answer;
using UG = Evtavo.Platform.DAL.Player.Access.Upgrade;

namespace Evtavo.Tests.P006
{
    // J06.*: each control page's value set and read back through the BLL (or DAL) its view model
    // calls, against the stand-in terminal (the view models themselves hold WPF types Mono cannot load).
    [Collection("Terminal stand-in")]
    public class ScreenCtrlPageTests
    {
        /// <summary>
        /// Builds a model for a terminal on the loopback address with the given gateway port and
        /// token, and adds it to the shared store. Terminals reached only over TCP are registered
        /// here with port 0 and an empty token.
        /// </summary>
        private static ScreenProtoModel Terminal(string sn, int port, string token)
        {
            var screen = new ScreenProtoModel() { Sn = sn, Ip = "127.0.0.1", Alias = sn, TerminalEntrancePortHttps = port, token = token };
            // Screenlist belongs to the ScreenProtoStore singleton, so this entry is seen by every
            // later call in the process. It must be added before the calls that take only the
            // serial number.
            ScreenProtoStore.GetInstance().Screenlist.Add(screen);
            return screen;
        }

        /// <summary>
        /// A gateway terminal (stand-in on 16674, password "pw") logged in and in the store; Read GETs a gateway path's data.
        /// </summary>
        private static ScreenProtoModel LoggedIn(string sn)
        {
            // Logs in through the gateway (loginType 0) and takes the "token" field of the JSON
            // answer. That token is then stored on the registered model, so later gateway calls
            // can send it.
            return Terminal(sn, 16674, Wait<string>(done => GatewayHttpRequest.HttpPostRequestAsync(Url.login_Path, "127.0.0.1", 16674, "",
                new { sn, username = "admin", password = "pw", loginType = 0 }, (data, code) => done((string)JObject.Parse(data)["token"]), null)));
        }

        /// <summary>
        /// Opens the main TCP session to a stand-in (password "pw") and logs in; the caller closes it.
        /// </summary>
        private static void LogInOverTcp(string sn, int port)
        {
            // DidConnected is assigned, not added to, so this handler replaces any earlier one. It
            // is set before ConnectAsync so that a connection completing quickly still reaches it.
            var manager = SessionGroupManager.Instance.MainBusinessSessionManager;
            var connected = new ManualResetEventSlim();
            // The check on s keeps a connection event for another serial number from releasing
            // this wait.
            manager.DidConnected = (s, info) => { if (s == sn) connected.Set(); };
            manager.ConnectAsync(sn, new ConnectionInfo("127.0.0.1", port), false);
            // Gives the TCP connection 5000 ms to be reported. A login is only tried once it is
            // up.
            Assert.True(connected.Wait(5000));
            // The login runs on the connected session as a BizLogic login. Its result is taken
            // from r.t, and TrySuccess must be true.
            Assert.True(Wait<LoginResult>(done => new LoginManager().TryLogin(sn, "admin", "pw", LoginType.BizLogic, r => done(r.t), null)).TrySuccess);
        }

        /// <summary>
        /// GETs a gateway path with the model's token and parses the answer body as a JSON object.
        /// The port is fixed at 16674, the gateway port every gateway terminal in this class is
        /// started with.
        /// </summary>
        private static JObject Read(ScreenProtoModel screen, string path)
        {
            return JObject.Parse(Wait<string>(done => GatewayHttpRequest.HttpGetRequestAsync(path, screen.Ip, 16674, screen.token, (data, code) => done(data), (e, code) => done(null))));
        }

        // Gateway pages: colour temperature (Tag 7), brightness mode (Tag 1), video output mode (Tag 2),
        // screen on/off plan (Tag 4), Ethernet (Tag 11) and RF settings (Tag 15).
        [Fact]
        public void GatewayPagesReadBackWhatTheySet()
        {
            // The TCP port 16633 here is unique among this class's tests, while every gateway
            // terminal shares port 16674. That sharing only works because the collection's tests
            // run one at a time.
            using (new StandInTerminal("--sn", "P6-GW", "--password", "pw", "--tcp-port", "16633", "--gateway-port", "16674"))
            {
                // Same gateway login as LoggedIn, done inline so the token is at hand for the DAL
                // calls below.
                var token = Wait<string>(done => GatewayHttpRequest.HttpPostRequestAsync(Url.login_Path, "127.0.0.1", 16674, "",
                    new { sn = "P6-GW", username = "admin", password = "pw", loginType = 0 }, (data, code) => done((string)JObject.Parse(data)["token"]), null));
                var screen = Terminal("P6-GW", 16674, token);

                // ColorTemperatureBLL waits on GlobalVariable (WPF-typed, not loadable under Mono): its DAL calls.
                var colour = new ScreenProperties();
                // The ScreenProperties DAL takes the address, port and token as arguments rather
                // than reading them from the stored model. The error callback yields null, which
                // makes NotNull fail.
                Assert.NotNull(Wait<object>(done => colour.SetColorTemperature("P6-GW", 5600, r => done(r), e => done(null), "127.0.0.1", 16674, token)));
                // The read-back model is compared through its ToString, so a temperature set as
                // 5600 must print as "5600".
                Assert.Equal("5600", Wait<ModelColorTemperature>(done => colour.GetColorTemperature("P6-GW", r => done(r.t), e => done(null), "127.0.0.1", 16674, token)).ToString());

                var brightness = new BrightnessAdjustBLL();
                // Only the first callback argument, the success flag, is passed on.
                Assert.True(Wait<bool>(done => brightness.SetBrightnessAdjustmentModel(screen, BrightnessAdjustModel.AUTO, (ok, r) => done(ok))));
                // done is handed over directly as the success callback, so the mode the terminal
                // reports is what gets compared.
                Assert.Equal(BrightnessAdjustModel.AUTO, Wait<BrightnessAdjustModel>(done => brightness.GetBrightnessAdjustmentModel(screen, done, null)));

                var video = VideoSourceBLL.GetInstance();
                // VideoSourceBLL's calls are synchronous and take only the serial number. They
                // return an int code, which is 1 on success as asserted here.
                Assert.Equal(1, video.SetVideoSouthMode("P6-GW", VideoSouthModes.CUSTOM));
                Assert.Equal(VideoSouthModes.CUSTOM, video.GetVideoSouthMode("P6-GW").mode);

                // The plan holds one enabled CLOSE policy, so the read-back must yield exactly one
                // entry with that action.
                var plan = new AdvanceFeatureManager.PowerOnOffInfo() { enable = true };
                plan.policyList.Add(new AdvanceFeatureManager.PowerOnOffData() { action = "CLOSE", enable = true, cron = new[] { "0 0 22 ? * *" } });
                Assert.Equal(1, PowerOnOffBLL.GetInstance().SetPowerOnOff("P6-GW", plan));
                var readPlan = new ObservableCollection<AdvanceFeatureManager.PowerOnOffData>();
                // ReadBack fills the collection passed by ref and returns 1 when it succeeds.
                Assert.Equal(1, PowerOnOffBLL.GetInstance().ReadBack("P6-GW", ref readPlan));
                Assert.Equal("CLOSE", readPlan.Single().action);

                var network = new NetWorkConfigBLL();
                // A static address on eth0. The read-back below checks both that IP and that the
                // Static flag came back true.
                var ethernet = new EthernetConfiguration() { Name = "eth0", Gateway = "192.0.2.1",
                    Address = new EthernetIPAndMask() { Enabled = true, Static = true, IPAndMask = new IPAndMask() { IP = "192.0.2.7", Subnetmask = "255.255.255.0" } } };
                Assert.NotNull(Wait<object>(done => network.SetEthernetInfo("P6-GW", new List<EthernetConfiguration>() { ethernet }, r => done(r), e => done(null))));
                var readEthernet = Wait<List<EthernetConfiguration>>(done => network.GetEthernetInfo("P6-GW", r => done(r.t), e => done(null)));
                Assert.Equal("192.0.2.7", readEthernet.Single().Address.IPAndMask.IP);
                Assert.True(readEthernet.Single().Address.Static);

                // Run here through the gateway path; TcpPagesReadBackWhatTheySet runs the same
                // helper over TCP.
                RfSetAndReadBack("P6-GW");
            }
        }

        /// <summary>
        /// RF settings (Tag 15) set and read back through RFManagerBLL: the gateway's path, or the TCP task array (LORA_SYNC).
        /// </summary>
        private static void RfSetAndReadBack(string sn)
        {
            // Sets RF to enabled, address 9, channel 3 and group "G1". The success flag from the
            // callback must be true.
            var rf = new RFManagerBLL();
            Assert.True(Wait<bool>(done => rf.SetRFInfo(sn, new RFManageInfo() { Enable = true, Address = 9, Channel = 3, GroupID = "G1" }, (ok, r) => done(ok))));
            // The read-back arrives as a RequestData. Its TaskArray must hold exactly one task,
            // and that task's Data is a JObject.
            var task = Wait<RequestData>(done => rf.GetRFInfo(sn, r => done(r.t), e => done(null))).TaskArray.Single();
            var readRf = ((JObject)task.Data).ToObject<RFManageInfo>();
            // The four fields are compared as one array, so a mismatch in any of them shows in a
            // single assert.
            Assert.Equal(new object[] { true, 9, 3, "G1" }, new object[] { readRf.Enable, readRf.Address, readRf.Channel, readRf.GroupID });
        }

        // HDMI page: a fresh terminal's read-back (Loaded) gets the mode and the presets holding the current one; a
        // preset resolution set, read back and applied again (Apply) holds its value, over the gateway and over TCP.
        [Theory]
        [InlineData(16674)]
        [InlineData(0)]
        public void PresetResolutionReadBackAndAppliedAgain(int gateway)
        {
            // The gateway port goes into the serial number, for example "P6-RES16674" and
            // "P6-RES0". This keeps the two theory cases from sharing a store entry.
            var sn = "P6-RES" + gateway;
            // A gateway port of 0 starts the terminal without a gateway. The case gateway == 0
            // then has to work over TCP on port 16657.
            using (new StandInTerminal("--sn", sn, "--password", "pw", "--tcp-port", "16657", "--gateway-port", gateway.ToString()))
            {
                // Only the case without a gateway opens a TCP session. It does so before the
                // terminal is registered.
                if (gateway == 0) LogInOverTcp(sn, 16657);
                try
                {
                    if (gateway == 0) Terminal(sn, 0, ""); else LoggedIn(sn);
                    var video = VideoSourceBLL.GetInstance();
                    Assert.NotNull(video.GetVideoSouthMode(sn));
                    // The current resolution must be one of the presets GetAllDisplay lists.
                    Assert.Contains(video.GetDisplay(sn), video.GetAllDisplay(sn));
                    Assert.Equal(1, video.SetDisplay(sn, "1280x720@60"));
                    // The value just read is applied again, as the page's Apply does. The next
                    // assert checks that this changed nothing.
                    Assert.Equal(1, video.SetDisplay(sn, video.GetDisplay(sn)));
                    Assert.Equal("1280x720@60", video.GetDisplay(sn));
                }
                finally
                {
                    // Close runs in both theory cases, including the gateway one, where no TCP
                    // session was opened.
                    SessionGroupManager.Instance.MainBusinessSessionManager.Close(sn);
                }
            }
        }

        // TCP pages: time zone (Tag 5), timed reboot (Tag 6), screen on/off now (Tag 3) and RF settings (Tag 15).
        [Fact]
        public void TcpPagesReadBackWhatTheySet()
        {
            // Gateway port 0, so every call in this test goes over the TCP session opened below.
            using (new StandInTerminal("--sn", "P6-TCP", "--password", "pw", "--tcp-port", "16643", "--gateway-port", "0"))
            {
                LogInOverTcp("P6-TCP", 16643);
                try
                {

                    var sysset = new Sysset();
                    // This SetZone overload takes no address or port; the gateway form appears in
                    // PlayBrightnessScreenPowerAndTimeZoneOverGateway. Its success callback has no
                    // arguments, and its failure callback maps to false.
                    Assert.True(Wait<bool>(done => sysset.SetZone("P6-TCP", "Asia/Tokyo", () => done(true), (m, c) => done(false))));
                    Assert.Equal("Asia/Tokyo", Wait<string>(done => sysset.GetZone("P6-TCP", done, (m, c) => done(null))));

                    // RebootBLL waits on GlobalVariable (WPF-typed): the DAL calls it makes.
                    var plan = new AdvanceFeatureManager.RebootData();
                    plan.conditions.Add(new AdvanceFeatureManager.Corn() { enable = true, cron = new[] { "0 30 3 ? * 1,7" } });
                    var advanced = new AdvanceFeatureManager();
                    // Address, port 0 and empty token are passed just as Terminal stores them for
                    // a terminal reached over TCP.
                    Assert.NotNull(Wait<object>(done => advanced.SetReboot("P6-TCP", plan, r => done(r), e => done(null), "127.0.0.1", 0, "")));
                    var read = Wait<AdvanceFeatureManager.RebootData>(done => advanced.GetReboot("P6-TCP", r => done(r.t), e => done(null), "127.0.0.1", 0, ""));
                    // The condition's cron must come back as one unchanged string.
                    Assert.Equal("0 30 3 ? * 1,7", read.conditions.Single().cron.Single());

                    var power = new ScreenPower();
                    // Any success answer counts as true; the answer's content is not inspected.
                    Assert.True(Wait<bool>(done => power.SetManualScreenState("P6-TCP", ScreenState.CLOSE, r => done(true), e => done(false))));
                    // The state comes back as text and is compared with the enum member's name.
                    Assert.Equal(ScreenState.CLOSE.ToString(), Wait<string>(done => power.GetManualScreenState("P6-TCP", r => done(r.t), e => done(null))));

                    // The terminal is registered only here, before RfSetAndReadBack, whose RF
                    // calls take only the serial number.
                    Terminal("P6-TCP", 0, "");
                    RfSetAndReadBack("P6-TCP");
                }
                finally
                {
                    SessionGroupManager.Instance.MainBusinessSessionManager.Close("P6-TCP");
                }
            }
        }

        // Play logs (Tag 9) over TCP: the log folder from TCP 53/5/1, its days listed and one day read over FTP as LogManager
        // asks for them (it changes into the folder, then asks for folder/file). The log is put there as the player writes it.
        [Fact]
        public void PlayLogReadOverTcp()
        {
            // The FTP port 16652 is the one the model's FtpPort is set to below.
            using (new StandInTerminal("--sn", "P6-LOG", "--password", "pw", "--tcp-port", "16651", "--ftp-port", "16652", "--gateway-port", "0"))
            {
                LogInOverTcp("P6-LOG", 16651);
                try
                {
                    var screen = Terminal("P6-LOG", 0, "");
                    screen.FtpPort = 16652;
                    var log = System.IO.Path.GetTempFileName();
                    // One JSON line, whose duration of 5000 is read back below as an OnlyDuration
                    // of 5.
                    System.IO.File.WriteAllText(log, "{\"mediaName\":\"a.mp4\",\"duration\":5000}\n");
                    // The FTP password is derived by DataUtil from the serial number and the
                    // model's Key. The same account serves both the raw FTP requests and
                    // FtpClientHelper.
                    var account = new System.Net.NetworkCredential("admin", DataUtil.GetFTPPassword("P6-LOG", screen.Key));
                    // The parent folder comes first, because an FTP MakeDirectory request creates
                    // a single directory level.
                    foreach (var folder in new[] { "sdcard", "sdcard/playlog" })
                    {
                        var mkdir = (System.Net.FtpWebRequest)System.Net.WebRequest.Create("ftp://127.0.0.1:16652/" + folder);
                        mkdir.Method = System.Net.WebRequestMethods.Ftp.MakeDirectory;
                        mkdir.Credentials = account;
                        // GetResponse throws when the server refuses the request. Closing the
                        // response frees the FTP connection for the next request.
                        mkdir.GetResponse().Close();
                    }
                    // UploadFile's return must be positive for the upload to count. The file lands
                    // in the playlog folder under the day's name.
                    Assert.True(new FtpClientHelper("127.0.0.1", "16652", account.UserName, account.Password).UploadFile(log, "/sdcard/playlog/2024-05-01.json") > 0);

                    // File.Delete does nothing when the file does not exist, so this step also
                    // works on a first run.
                    System.IO.File.Delete(System.IO.Path.Combine(ConfigFileManager.ConfigPath, "2024-05-01.json"));
                    // GetLogFtpUrl returns 1 and, through its out parameter, the days it found.
                    // Exactly one day is expected, named after the uploaded file without ".json".
                    Assert.Equal(1, LogManager.GetInstance().GetLogFtpUrl(screen, out var days));
                    Assert.Equal("2024-05-01", days.Single().Date);
                    // The day's file is asked for by its file name, and a single played entry is
                    // expected from its one line.
                    var played = LogManager.GetInstance().GetLogFileOtherDetail("2024-05-01.json", screen).Single();
                    // The duration is compared as a long (5L), so it must come back as a long, not
                    // as an int.
                    Assert.Equal(new object[] { "a.mp4", 5L }, new object[] { played.MediaName, played.OnlyDuration });
                }
                finally
                {
                    SessionGroupManager.Instance.MainBusinessSessionManager.Close("P6-LOG");
                }
            }
        }

        // 4G module update (Tag 11) on a terminal without a gateway whose FTP is off: the package's upload fails, and the
        // progress action hears it (-1) instead of waiting for 100.
        [Fact]
        public void ModuleZipUploadFailureReachesTheCaller()
        {
            // FTP port 0, so no FTP server is started. The FtpPort set on the model below
            // therefore has nothing to reach.
            using (new StandInTerminal("--sn", "P6-MOD", "--password", "pw", "--tcp-port", "16671", "--ftp-port", "0", "--gateway-port", "0"))
            {
                LogInOverTcp("P6-MOD", 16671);
                try
                {
                    var screen = Terminal("P6-MOD", 0, "");
                    // The model is marked logged in before the module update starts.
                    screen.State = Evtavo.Platform.Enums.ScreenStateEnum.LOGIN;
                    screen.FtpPort = 16672;
                    // Sends CHECK_MODULE_UPDATE_INFO over the TCP session (port 0, empty token)
                    // with the folder the package goes to. A null answer fails the test.
                    Assert.NotNull(CommandT<ModeFtp>.TaskListExecuteSet("P6-MOD", 4, "CHECK_MODULE_UPDATE_INFO", "", "127.0.0.1", 0, "",
                        new ModeFtp() { updateFilePath = "/sdcard/nova/viplex_terminal/module_update" }));
                    // GetTempFileName creates an empty file, which serves as the package here.
                    var zip = System.IO.Path.GetTempFileName();
                    // Progress values of 0 or more are ignored; the first negative value completes
                    // the wait and must be -1.
                    Assert.Equal(-1, Wait<int>(done => new NetWorkConfigBLL().UpLoadZip("P6-MOD", zip, percent => { if (percent < 0) done(percent); })));
                    System.IO.File.Delete(zip);
                }
                finally
                {
                    SessionGroupManager.Instance.MainBusinessSessionManager.Close("P6-MOD");
                }
            }
        }

        // Upgrade page (Tag 13) on a terminal without a gateway: with the FTP channel and the settings session the page opens
        // (UpgradeViewModel.StartUpgrade; UpgradeHelper's callbacks need WPF's dispatcher), the Upgrader sends the package by FTP
        // and its install (TCP-sys 12/8/1) is answered.
        [Fact]
        public void UpgradeOverTcpReachesTheInstall()
        {
            using (new StandInTerminal("--sn", "P6-UG", "--password", "pw", "--tcp-port", "16661", "--sysset-port", "16665", "--gateway-port", "0"))
            {
                // The login account, sysset port and both FTP ports are set on the model by hand
                // before the channel and session below are set up.
                var s = Terminal("P6-UG", 0, "");
                s.User = "admin";
                s.Passwd = "pw";
                s.SysSetPort = 16665;
                s.FtpPort = 16662;
                s.SyssetFtpPort = 16664;
                try
                {
                    // Registers the FTP channel for this serial number. It uses the model's
                    // address, both FTP ports as strings, the password DataUtil derives and the
                    // model's privacy flag.
                    FtpChannelInfoManager.Instance.Update(s.Sn, new FtpChannelInfoItem(s.Ip, s.FtpPort.ToString(), s.SyssetFtpPort.ToString(), DataUtil.GetFTPPassword(s.Sn, s.Key), s.IsPrivacy));
                    var connecter = new Evtavo.Platform.BLL.Screen.ScreenCtrl.Upgrade.SystemConnecter();
                    // The handler is attached before Connect so that a completion reported at once
                    // is not missed. Its success flag becomes IsSyssetLogin, which the Upgrader
                    // below takes.
                    s.IsSyssetLogin = Wait<bool>(done =>
                    {
                        connecter.CompleteEvent += (sn, isSuc, description) => done(isSuc);
                        connecter.Connect(s.Sn);
                    });
                    var pkg = System.IO.Path.GetTempFileName();
                    System.IO.File.WriteAllText(pkg, "package");
                    // The task carries the MD5 of the package file as FileManager computes it, and
                    // the package's path.
                    var task = new UG.Tasks(UG.PackageType.Pkg, "2.0", UG.ExecutionType.IMMEDIATELY, 7, FileManager.GetMD5WithFilePath(pkg), UG.UpdateType.All, false, pkg, false);
                    var param = new UG.UpgradeParameter(new UG.TaskSource(UG.PlantformType.Np, UG.Terminal.Terminal), new List<UG.Tasks>() { task });
                    // The Upgrader is given the sysset login flag, the address, gateway port 0 and
                    // the empty token.
                    var upgrader = new Evtavo.Platform.BLL.Screen.ScreenCtrl.Upgrade.Upgrader(s.IsSyssetLogin, s.Ip, s.TerminalEntrancePortHttps, s.token);
                    // The check-failed, failed and install callbacks each complete the wait with a
                    // labelled string, so a mismatch shows which one fired. Success is the install
                    // callback with code 0.
                    Assert.Equal("install 0", Wait<string>(done => upgrader.Upgrade(s.Sn, false, param, new UG.UpgradeListener(
                        null, c => done("check " + c.ErrorCode), null, null, e => done("failed " + e.ErrorCode), null, null, (d, code) => done("install " + code)), false)));
                }
                finally
                {
                    // Only the sysset session is closed; this test never opens the main business
                    // session.
                    SessionGroupManager.Instance.SyssetSessionManager.Close("P6-UG");
                }
            }
        }

        // Play (Tag 0: start, pause, stop), brightness value (Tag 1), screen on/off now (Tag 3) and time zone (Tag 5) as their
        // view models call them, on a terminal that has the gateway only. (The program list answer is the publish share's.)
        [Fact]
        public void PlayBrightnessScreenPowerAndTimeZoneOverGateway()
        {
            // TCP port 0, so the terminal answers over its gateway only.
            using (new StandInTerminal("--sn", "P6-GW5", "--password", "pw", "--tcp-port", "0", "--gateway-port", "16674"))
            {
                var s = LoggedIn("P6-GW5");
                var play = new PlaySolutionManager();
                // Keyed by each command's gateway path, so after a command runs, Read can GET that
                // same path to see what was stored.
                var commands = new Dictionary<string, Action<Action<object>>>()
                {
                    [Url.StartPlay] = done => play.StartPlay(s.Sn, "P1", r => done(r), e => done(null), s.Ip, 16674, s.token),
                    [Url.PausePlay] = done => play.PausePlay(s.Sn, "P1", r => done(r), e => done(null), s.Ip, 16674, s.token),
                    [Url.StopPlay] = done => play.StopPlay(s.Sn, "P1", r => done(r), e => done(null), s.Ip, 16674, s.token),
                };
                foreach (var command in commands)
                {
                    Assert.NotNull(Wait(command.Value));
                    // The program identifier sent with the command must be the one the terminal
                    // stored under that path.
                    Assert.Equal("P1", (string)Read(s, command.Key)["identifier"]);
                }

                var brightness = new Evtavo.Platform.DAL.Player.Access.Brightness.BrightnessAdjust();
                Assert.NotNull(Wait<object>(done => brightness.SetScreenBrightness(s.Sn, 0.4f, r => done(r), e => done(null), s.Ip, 16674, s.token)));
                // Read through float?, so a failed read gives null, which cannot equal 0.4f.
                Assert.Equal(0.4f, Wait<float?>(done => brightness.GetScreenBrightness(s.Sn, r => done(r.t.Radio), e => done(null), s.Ip, 16674, s.token)));

                var power = new ScreenPower();
                Assert.NotNull(Wait<object>(done => power.SetManualScreenState(s.Sn, ScreenState.CLOSE, r => done(r), e => done(null), s.Ip, 16674, s.token)));
                Assert.Equal("CLOSE", Wait<string>(done => power.GetManualScreenState(s.Sn, r => done(r.t), e => done(null), s.Ip, 16674, s.token)));

                var sysset = new Sysset();
                // This overload takes address, port and token and goes through the gateway. Its
                // GetZone counterpart returns an object whose TimeZone is compared.
                Assert.True(Wait<bool>(done => sysset.SetZone(s.Sn, "Asia/Tokyo", s.Ip, 16674, s.token, () => done(true), (m, c) => done(false))));
                Assert.Equal("Asia/Tokyo", Wait<string>(done => sysset.GetZone(s.Sn, s.Ip, 16674, s.token, z => done(z.TimeZone), (m, c) => done(null))));
            }
        }

        // Sensor page (Tag 16): the sensors the terminal's sensor config holds, read over the gateway as SensorViewModel reads them.
        [Fact]
        public void SensorsReadOverGateway()
        {
            using (new StandInTerminal("--sn", "P6-SN", "--password", "pw", "--tcp-port", "0", "--gateway-port", "16674"))
            {
                var s = LoggedIn("P6-SN");
                // PUTs the sensor config the terminal then reports, with one sensor at baud rate
                // 9600. The answer is ignored. The JSON uses single quotes, which Json.NET's
                // JObject.Parse accepts.
                Wait<string>(done => GatewayHttpRequest.HttpPutRequestAsync(Url.GetSensor, s.Ip, 16674, s.token,
                    JObject.Parse("{'isUpgradeSensorProgram':true,'sensorInfos':[{'sensorId':3,'baudRate':9600}]}"), (data, code) => done(data), (e, code) => done(null)));
                // TaskListExecute is synchronous. The SUPPORT_SENSOR_INFO task's Data is
                // deserialized as SensorData.
                var result = CommandT<SensorData>.TaskListExecute(s.Sn, (byte)HttpActionE.GET, "SUPPORT_SENSOR_INFO", Url.GetSensor, s.Ip, s.TerminalEntrancePortHttps, s.token, null, 100);
                // Exactly one task of type SUPPORT_SENSOR_INFO must be present in the answer.
                var sensors = result.TaskArray.Single(x => x.Type == "SUPPORT_SENSOR_INFO").Data;
                Assert.True(sensors.IsUpgradeSensorProgram);
                Assert.Equal(9600, sensors.SensorInfos.Single().BaudRate);
            }
        }

        // Restart page (Tag 6): a new condition (CreatConditionViewModel makes it enabled; its save shows WaitingBox, a WPF window
        // Mono cannot load) is saved over the gateway and read back enabled; reboot now, as RebootBLL builds it, asks for IMMEDIATELY.
        [Fact]
        public void RebootConditionSavedEnabledAndRebootNowImmediate()
        {
            using (new StandInTerminal("--sn", "P6-RB", "--password", "pw", "--tcp-port", "0", "--gateway-port", "16674"))
            {
                var s = LoggedIn("P6-RB");
                var plan = new AdvanceFeatureManager.RebootData();
                plan.conditions.Add(new AdvanceFeatureManager.Corn() { enable = true, cron = new[] { "0 30 3 ? * 2" } });
                // RebootBLL takes the whole model rather than a serial number plus address, port
                // and token.
                Assert.Equal(1, RebootBLL.GetInstance().SetReboot(s, plan));
                var read = new ObservableCollection<AdvanceFeatureManager.Corn>();
                Assert.Equal(1, RebootBLL.GetInstance().ReadBack(s, ref read));
                // The condition was saved with enable set, as the condition dialog builds it, and
                // must be read back enabled.
                Assert.True(read.Single().enable);
                Assert.Equal("0 30 3 ? * 2", read.Single().cron.Single());

                var now = new RebootPatameter() { ExecutionType = Evtavo.Platform.DAL.Player.Access.Upgrade.ExecutionType.IMMEDIATELY, RebootReason = "User Restart" };
                Assert.NotNull(Wait<object>(done => new AdvanceFeatureManager().Reboot(s.Sn, now, r => done(r), e => done(null), s.Ip, 16674, s.token)));
                // The terminal's stored reboot task must hold the action IMMEDIATELY, as
                // requested.
                Assert.Equal("IMMEDIATELY", (string)Read(s, Url.nvSetReBootTask)["action"]);
            }
        }

        // Restart page: a stored rule whose cron has fewer than six fields opens as a custom rule.
        [Fact]
        public void RebootConditionWithShortCronOpensAsCustom()
        {
            // No terminal is involved here. The stored rule's cron has three fields, which is
            // fewer than six.
            var edit = new Evtavo.ViPlex.Express.ScreenCtrl.ViewModel.Restart.CreatConditionViewModel() { CornModel = new AdvanceFeatureManager.Corn() { cron = new[] { "0 30 3" } } };
            edit.OnLoaded(null);
            // OnLoaded picks the repetition type from the cron, and for this rule it must pick the
            // one whose Mvalue is 1.
            Assert.Equal(1, edit.SelectedRepetitionType.Mvalue);
        }
    }
}

namespace Evtavo.Tests.P006
{
    // Server page (Tag 12): a server added through AddUserDefinedServer's BLL call, once the server's /Rest/Host answers
    // 10000, is in the page's list (read from the local database) though no cloud list can be had.
    [Xunit.Collection("P022 local database")]
    public class UserServerTests
    {
        /// <summary>
        /// A local HTTP listener answers as the server being added. Only one BeginGetContext is
        /// issued, so it answers one request only.
        /// </summary>
        [Xunit.Fact]
        public void UserServerAddedAndListed()
        {
            using (var server = new System.Net.HttpListener())
            {
                // HttpListener requires each prefix to end with "/". The listener stops when the
                // using block disposes it.
                server.Prefixes.Add("http://127.0.0.1:16691/");
                server.Start();
                server.BeginGetContext(ar =>
                {
                    var context = server.EndGetContext(ar);
                    // Every answer carries the body {"status":[10000]}, the answer under which the
                    // server is to be added.
                    var body = System.Text.Encoding.UTF8.GetBytes("{\"status\":[10000]}");
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }, null);
                // LocalDatabaseRun.Run runs AddAndList against the local database. The string it
                // returns, the one AddAndList passes to Result, must be exactly one entry: name
                // and URL joined by a space.
                Xunit.Assert.Equal("Mine http://127.0.0.1:16691", Evtavo.Tests.P022.LocalDatabaseRun.Run(AddAndList));
            }
        }

        private static void AddAndList()
        {
            var bll = new Evtavo.Platform.BLL.Screen.ScreenCtrl.ServerConfig.ServerConfigBLL();
            var servers = new ObservableCollection<Evtavo.Platform.Model.JsonModel.ServerConfig.ServerAddress>();
            // The list is read only when AddServer returns true. Otherwise servers stays empty and
            // the result string is empty.
            if (bll.AddServer("Mine", "http://127.0.0.1:16691"))
                bll.GetServerList(servers, new ObservableCollection<Evtavo.Platform.Model.JsonModel.ServerConfig.ServerAddress>(), null);
            // Entries are joined with "|", so more than one listed server would also fail the
            // expected text.
            Evtavo.Tests.P022.LocalDatabaseRun.Result(string.Join("|", servers.Select(x => x.Name + " " + x.Url)));
        }
    }
}
