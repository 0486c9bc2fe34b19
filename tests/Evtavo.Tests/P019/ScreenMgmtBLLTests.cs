using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Evtavo.Platform.BLL.Screen;
using Evtavo.Platform.DAL.Player.Access.ScreenProperties;
using Evtavo.Platform.DAL.Player.Access.SysOuter;
using Evtavo.Platform.Enums;
using Evtavo.Platform.Model.Bll.ScreenManagement;
using Evtavo.Tests.P022;
using Evtavo.Tests.PTerm;
using Xunit;
using static Evtavo.Tests.PTerm.Answer;

namespace Evtavo.Tests.P019
{
    // Built once 003's ScreenMgmtBLL is (see Evtavo.Tests.csproj).
    [Collection("Terminal stand-in")]
    public class ScreenMgmtBLLTests
    {
        // J19.1, J19.4, J19.8: the terminal list's search finds two terminals; logging in as ConnectView does
        // succeeds with the right password (gateway) and is refused with a wrong one (TCP); a rename reads back.
        [Fact]
        public void FoundLoggedInRefusedAndRenamed()
        {
            using (new StandInTerminal("--sn", "PS-A", "--name", "Lobby", "--password", "pw-a", "--tcp-port", "16613", "--gateway-port", "16674"))
            using (new StandInTerminal("--sn", "PS-B", "--password", "pw-b", "--tcp-port", "16623", "--gateway-port", "0"))
            {
                Assert.Equal("PS-A AllSuccess|PS-B PWError|Hall", LocalDatabaseRun.Run(SearchLoginRename));
            }
        }

        private static void SearchLoginRename()
        {
            var bll = new ScreenMgmtBLL();
            var store = ScreenProtoStore.GetInstance();
            // A sorted list keeps the store from its default re-sort, which runs on WPF's dispatcher.
            store.SortEnum = SortEnum.ASC;
            for (int i = 0; i < 20 && store.SearchScreenlist.Count(s => s.Sn.StartsWith("PS-")) < 2; i++)
            {
                bll.Search();
                Thread.Sleep(250);
            }
            // What the store's update hands to the shown list on the dispatcher (Mono has none).
            foreach (var found in store.SearchScreenlist.Where(s => s.Sn.StartsWith("PS-")).OrderBy(s => s.Sn))
                store.Screenlist.Add(found);

            var results = new List<string>();
            foreach (var pair in new[] { Tuple.Create("PS-A", "pw-a"), Tuple.Create("PS-B", "wrong") })
            {
                var model = store.GetScreen(pair.Item1);
                model.Passwd = pair.Item2;
                results.Add(pair.Item1 + " " + Wait<ConnectFailedResultEnum>(done =>
                    bll.ConnectScreenWithPW(model, pair.Item2, (sn, result, remain, description, code) => done(result))));
            }

            var a = store.GetScreen("PS-A");
            bll.Rename("PS-A", "Hall", message => { });
            string alias = null;
            for (int i = 0; i < 20 && alias != "Hall"; i++)
            {
                Thread.Sleep(250);
                alias = Wait<ScreenUserInfo>(done => new ScreenProperties().GetScreenUserInfo("PS-A", r => done(r.t), e => done(null),
                    a.Ip, a.TerminalEntrancePortHttps, a.token))?.AliasName;
            }
            Searcher.Close(UdpScreenSearcher.GetInstance(null));
            LocalDatabaseRun.Result(string.Join("|", results) + "|" + alias);
        }

    }
}
