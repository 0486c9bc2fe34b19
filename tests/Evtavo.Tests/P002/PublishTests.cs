/*
 * Publishes a saved program to terminal processes that each test starts with StandInTerminal and
 * disposes at the end of its using block, then asks each terminal which programs it holds. Program
 * saves a one-page picture program and reads it back; the import tests use it too. Publish runs
 * the window's steps in order: VideoConvert, PublishPlaylist for the play files, media list and
 * plan, then PublishViewModel's private PublishTo, reached by reflection. Results go back through
 * LocalDatabaseRun.Result as pipe-separated strings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Evtavo.Platform.BLL.ModelBLL;
using Evtavo.Platform.BLL.Screen;
using Evtavo.Platform.DAL.Player.Access.PlaySolution;
using Evtavo.Platform.Enums;
using Evtavo.Platform.Gateway;
using Evtavo.Platform.Global;
using Evtavo.Platform.Model.Bll.ModelBLL;
using Evtavo.Platform.Model.Bll.PlayListEditBLL;
using Evtavo.Platform.Model.Bll.ScreenManagement;
using Evtavo.Platform.Model.Data;
using Evtavo.Platform.Source.Data;
using Evtavo.Platform.DAL.Player.Access.SysOuter;
using Evtavo.Tests.P022;
using Evtavo.Tests.PTerm;
using Evtavo.ViPlex.Express.PlayList.ViewModel;
using Newtonsoft.Json.Linq;
using Xunit;
using static Evtavo.Tests.PTerm.Answer;
using FileInfo = Evtavo.Platform.DAL.Player.Access.PlaySolution.FileInfo;

namespace Evtavo.Tests.P002
{
    // The publish window's steps (transcoding, the play files, then PublishViewModel's transfer to each
    // terminal: 30/9/3, the files over the gateway or FTP, 30/13/3) against stand-in terminals, which then list what
    // they took; a spot program published and revoked as the revoke window does (ScreenMgmtBLL). (The window's command
    // runs them on WPF's dispatcher, which Mono has not.)
    [Collection("Terminal stand-in")]
    public class PublishTests
    {
        [Fact]
        public void ProgramPublishedToAGatewayAndATcpTerminalIsListedByBoth()
        {
            // PP-G answers on gateway port 16674; PP-T gets gateway port 0 and is reached over TCP
            // on 16623, so each publish path is taken once.
            using (new StandInTerminal("--sn", "PP-G", "--password", "pw-g", "--tcp-port", "16613", "--gateway-port", "16674"))
            using (new StandInTerminal("--sn", "PP-T", "--password", "pw-t", "--tcp-port", "16623", "--gateway-port", "0"))
            {
                // Each field holds the serial, the login result, the publish result and the
                // program names the terminal lists.
                Assert.Equal("PP-G AllSuccess True Lobby|PP-T AllSuccess True Lobby", LocalDatabaseRun.Run(PublishAndList));
            }
        }

        [Fact]
        public void SpotPublishedAndRevokedOverTheGateway()
        {
            using (new StandInTerminal("--sn", "PP-S", "--password", "pw-s", "--tcp-port", "0", "--gateway-port", "16674"))
            {
                // Expected: the spot is published and playing; RevokeSpots returns 1, after which
                // the screen no longer has a spot.
                Assert.Equal("True True|1 False", LocalDatabaseRun.Run(SpotAndRevoke));
            }
        }

        /// <summary>
        /// A saved one-page program with a picture, read back as the programs page hands it to the publish window.
        /// </summary>
        internal static PlayListData Program()
        {
            ConfigFileManager.SetKeyAndValue("PersonalFolder", ConfigFileManager.ConfigPath);
            string picture = Path.Combine(ConfigFileManager.TempFilePath, "lobby.png");
            // The same lobby.png path is rewritten on every call, so repeated calls overwrite the
            // one picture file.
            File.WriteAllBytes(picture, new byte[] { 0x89, 0x50, 0x4E, 0x47, 1, 2, 3, 4 });
            var program = new PlayListData { name = "Lobby", width = 1920, height = 1080, pickPolicy = "ORDER" };
            var scene = new SceneData { name = "Page1", orderNumber = 1, page = new PageData { name = "Page1" } };
            program.sceneItems.Add(scene);
            var widget = WidgetDataOperationBLL.GetInstance().InitWidgetDataByFilePath(picture, MediaTypeEnum.PICTURE);
            widget.zOrder = 1;
            scene.page.widgets.Add(widget);
            PlayListModelBLL.GetInstance().AddOrUpdate(ref program);
            // Reading back by uuid returns the stored program as the programs page would hand it
            // on, not the object built above.
            return PlayListModelBLL.GetInstance().GetModelByGuid(program.uuid);
        }

        /// <summary>
        /// spot is passed on to PublishPlaylist; a non-null InterruptData makes it a spot publish.
        /// </summary>
        private static bool Publish(PlayListData program, ScreenProtoModel screen, InterruptData spot = null)
        {
            var publish = new PublishViewModel { PlayListModel = program, IsMoreoverChecked = true };
            var model = publish.PlayListModel;
            var media = new List<FileInfo>();
            PublishBLL.GetInstance().VideoConvert(ref model);
            // Of the out values, only plan is kept, because PublishTo takes the screen, the play
            // files, the media list and the plan.
            var files = PublishBLL.GetInstance().PublishPlaylist(model, ref media, out _, out _, out _, out _, out string plan, out _, spot);
            return (bool)typeof(PublishViewModel).GetMethod("PublishTo", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(publish, new object[] { screen, files, media, plan });
        }

        private static void PublishAndList()
        {
            // Found and logged in as the terminal list does: the 16674 terminal over the gateway only.
            var bll = new ScreenMgmtBLL();
            var store = ScreenProtoStore.GetInstance();
            store.SortEnum = SortEnum.ASC;
            // Searches until two PP- screens are listed, then closes the UDP searcher before
            // publishing.
            P019.ScreenMgmtBLLTests.SearchUntilListed(bll, "PP-", 2);
            Searcher.Close(UdpScreenSearcher.GetInstance(null));
            var program = Program();
            var results = new List<string>();
            // Sorted by serial so that PP-G comes before PP-T, the order of the expected text;
            // ToList takes a copy of the list before logging in.
            foreach (var screen in store.Screenlist.Where(s => s.Sn.StartsWith("PP-")).OrderBy(s => s.Sn).ToList())
            {
                var login = P019.ScreenMgmtBLLTests.Login(screen, screen.Sn == "PP-G" ? "pw-g" : "pw-t");
                bool published = Publish(program, screen);
                // The list's gateway form (GetAllPlaySolutionDiscriptions on 16674) is asked by its path here.
                var listed = screen.TerminalEntrancePortHttps == 16674
                    ? Wait<string>(done => GatewayHttpRequest.HttpGetRequestAsync(Url.GetAllPlaySolutionDiscriptions, screen.Ip, 16674, screen.token,
                        (data, code) => done(string.Join(",", JObject.Parse(data)["programInfos"].Select(p => (string)p["name"]))), (e, code) => done("error " + code)))
                    : Wait<string>(done => new PlaySolutionManager().GetAllPlaySolutionDiscriptions(screen.Sn, r => done(string.Join(",", r.t.Select(p => p.Name))),
                        e => done("error " + e.ErrorCode)));
                results.Add($"{screen.Sn} {login} {published} {listed}");
            }
            LocalDatabaseRun.Result(string.Join("|", results));
        }

        private static void SpotAndRevoke()
        {
            // The login goes to the gateway with an empty token; the token in its reply authorises
            // the publish and the spot calls.
            var token = Wait<string>(done => GatewayHttpRequest.HttpPostRequestAsync(Url.login_Path, "127.0.0.1", 16674, "",
                new { sn = "PP-S", username = "admin", password = "pw-s", loginType = 0 }, (data, code) => done((string)JObject.Parse(data)["token"]), null));
            // The screen is built by hand from the login instead of from a search.
            var screen = new ScreenProtoModel { Sn = "PP-S", Ip = "127.0.0.1", TerminalEntrancePortHttps = 16674, token = token };
            bool published = Publish(Program(), screen, new InterruptData { SpotsType = SpotsType.insetSpots });
            var bll = new ScreenMgmtBLL();
            bool playing = bll.HasSpotsScreen(screen);
            // HasSpotsScreen is asked again after the revoke; the expected False shows the spot is
            // gone.
            int revoked = bll.RevokeSpots(screen);
            LocalDatabaseRun.Result($"{published} {playing}|{revoked} {bll.HasSpotsScreen(screen)}");
        }

        // A program whose page holds a window without a border (a fold window has none) gets its five play files.
        [Fact]
        public void ProgramWithABorderlessWindowGetsItsPlayFiles()
        {
            // files?.Count turns a null file list into an empty result rather than an exception,
            // so the assertion fails on the value.
            Assert.Equal("5", LocalDatabaseRun.Run(PlayFilesOfABorderlessWindow));
        }

        private static void PlayFilesOfABorderlessWindow()
        {
            var program = Program();
            var window = new WidgetContainerData { name = "Window1", zOrder = 2, border = null };
            window.layout.Setxyzwh("0", "0", "960", "540");
            program.sceneItems[0].page.widgetContainers.Add(window);
            var media = new List<FileInfo>();
            // Only the play files are built here, with no VideoConvert or PublishTo, so just their
            // count is checked.
            var files = PublishBLL.GetInstance().PublishPlaylist(program, ref media, out _, out _, out _, out _, out _, out _);
            LocalDatabaseRun.Result(files?.Count.ToString());
        }
    }
}
