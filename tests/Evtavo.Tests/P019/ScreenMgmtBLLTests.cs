using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Evtavo.Platform.BLL.Screen;
using Evtavo.Platform.DAL.Player.Access.ScreenProperties;
using Evtavo.Platform.DAL.Player.Access.SysOuter;
using Evtavo.Platform.Enums;
using Evtavo.Platform.Model.Bll.ScreenManagement;
using Evtavo.Tests.P022;
using Evtavo.Tests.PTerm;
using Evtavo.ViPlex.Express.ScreenManage.ViewModel;
using Xunit;
using static Evtavo.Tests.PTerm.Answer;

namespace Evtavo.Tests.P019
{
    // Built once 003's ScreenMgmtBLL is (see Evtavo.Tests.csproj).
    [Collection("Terminal stand-in")]
    public class ScreenMgmtBLLTests
    {
        // The terminal list's search finds two terminals and tries the default password
        // silently (refused); a wrong password over TCP is refused, then both log in together with one password, as
        // ConnectView does for a multi-selection (the TCP one on a new session that the refused one's late disconnect
        // leaves alone); each is renamed, over the gateway and over TCP (its LCT requests on the main session).
        [Fact]
        public void FoundRefusedLoggedInTogetherAndRenamed()
        {
            using (new StandInTerminal("--sn", "PS-A", "--name", "Lobby", "--password", "pw", "--tcp-port", "16613", "--gateway-port", "16674"))
            using (new StandInTerminal("--sn", "PS-B", "--password", "pw", "--tcp-port", "16623", "--gateway-port", "0"))
            {
                Assert.Equal("PS-B PWError|PS-A AllSuccess|PS-B AllSuccess|Hall|Desk", LocalDatabaseRun.Run(SearchLoginRename));
            }
        }

        private static void SearchLoginRename()
        {
            var bll = new ScreenMgmtBLL();
            var store = ScreenProtoStore.GetInstance();
            // A sorted list keeps the store from its default re-sort.
            store.SortEnum = SortEnum.ASC;
            SearchUntilListed(bll, "PS-", 2);

            var results = new List<string>() { "PS-B " + Login(store.GetScreen("PS-B"), "wrong") };
            results.AddRange(new[] { "PS-A", "PS-B" }.Select(sn => Task.Run(() => sn + " " + Login(store.GetScreen(sn), "pw"))).ToList().Select(t => t.Result));

            foreach (var pair in new[] { Tuple.Create("PS-A", "Hall"), Tuple.Create("PS-B", "Desk") })
            {
                var model = store.GetScreen(pair.Item1);
                new ScreenMgmtBLL().Rename(pair.Item1, pair.Item2, message => { });
                string alias = null;
                for (int i = 0; i < 20 && alias != pair.Item2; i++)
                {
                    Thread.Sleep(250);
                    alias = Wait<ScreenUserInfo>(done => new ScreenProperties().GetScreenUserInfo(pair.Item1, r => done(r.t), e => done(null),
                        model.Ip, model.TerminalEntrancePortHttps, model.token))?.AliasName;
                }
                results.Add(alias);
            }
            Searcher.Close(UdpScreenSearcher.GetInstance(null));
            LocalDatabaseRun.Result(string.Join("|", results));
        }

        /// <summary>
        /// Searches as the terminal list does until the stand-ins whose SN starts with the prefix are found (5 s at most);
        /// the next search's update lists them and tries the default password silently (refused). No search after it, so
        /// no silent login runs beside the test's own.
        /// </summary>
        internal static void SearchUntilListed(ScreenMgmtBLL bll, string prefix, int count)
        {
            var store = ScreenProtoStore.GetInstance();
            for (int i = 0; i < 20 && store.SearchScreenlist.Count(s => s.Sn.StartsWith(prefix)) < count; i++)
            {
                bll.Search();
                Thread.Sleep(250);
            }
            bll.Search();
            for (int i = 0; i < 40 && store.Screenlist.Count(s => s.Sn.StartsWith(prefix) && s.Passwd == null && !s.IsLogging) < count; i++)
                Thread.Sleep(250);
        }

        internal static ConnectFailedResultEnum Login(ScreenProtoModel model, string password)
        {
            model.Passwd = password;
            return Wait<ConnectFailedResultEnum>(done =>
                new ScreenMgmtBLL().ConnectScreenWithPW(model, password, (sn, result, remain, description, code) => done(result)));
        }

        // Terminals known from an earlier run load OFFLINE; searched at the list page's period, the one that
        // answers comes back and logs in silently with its kept password; an offline one removed stays removed.
        [Fact]
        public void KnownTerminalComesBackAndAnOfflineOneRemovedStaysRemoved()
        {
            using (new StandInTerminal("--sn", "PS-K", "--name", "Kept", "--password", "pw-k", "--tcp-port", "16643", "--gateway-port", "0"))
            {
                Assert.Equal("LOGIN|False False", LocalDatabaseRun.Run(ComeBackAndRemove));
            }
        }

        private static void ComeBackAndRemove()
        {
            // As a login saved them (the constructor saves).
            new ScreenProtoModel("PS-K", "127.0.0.1", 1920, 1080, "Kept", "admin", "pw-k", 0, 16643, ScreenStateEnum.LOGIN, "", null, false, 0, 0, 0, 0);
            new ScreenProtoModel("PS-GONE", "127.0.0.1", 1920, 1080, "Gone", "admin", "pw-g", 0, 16653, ScreenStateEnum.LOGIN, "", null, false, 0, 0, 0, 0);
            var store = ScreenProtoStore.GetInstance();
            store.SortEnum = SortEnum.ASC;
            store.LoadScreenlist();
            store.Remove("PS-GONE");

            var bll = new ScreenMgmtBLL();
            Func<bool> loggedIn = () => store.GetScreen("PS-K").State == ScreenStateEnum.LOGIN;
            for (int i = 0; i < 3 && !loggedIn(); i++)
            {
                bll.Search();
                for (int waited = 0; waited < ScreenMgmtViewModel.SearchPeriod && !loggedIn(); waited += 250)
                    Thread.Sleep(250);
            }
            Searcher.Close(UdpScreenSearcher.GetInstance(null));
            LocalDatabaseRun.Result(store.GetScreen("PS-K").State + "|" + store.Screenlist.Any(s => s.Sn == "PS-GONE") + " " + new DBLoader().Load().Any(s => s.Sn == "PS-GONE"));
        }
    }
}
