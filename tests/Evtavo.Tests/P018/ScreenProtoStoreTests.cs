using System.Linq;
using Evtavo.Platform.BLL.Screen;
using Evtavo.Platform.Enums;
using Evtavo.Tests.P022;
using Xunit;

namespace Evtavo.Tests.P018
{
    // A found terminal is saved to <pfx>_screenproto (Save2DB inserts a new Sn and updates
    // a known one) and comes back through the loader that ScreenProtoStore.LoadScreenlist reads
    // (LoadScreenlist itself hands the list over on WPF's dispatcher, which Mono lacks).
    [Collection("P022 local database")]
    public class ScreenProtoStoreTests
    {
        [Fact]
        public void TerminalIsKeptAcrossSaveAndReload()
        {
            Assert.Equal("1 SN-1 127.0.0.1 Hall 16674", LocalDatabaseRun.Run(SaveTwiceAndReload));
        }

        private static void SaveTwiceAndReload()
        {
            // As a search reply builds it (the constructor saves the terminal), found twice.
            new ScreenProtoModel("SN-1", "127.0.0.1", 1920, 1080, "Lobby", "admin", "123456", 16603, 16674,
                ScreenStateEnum.OFFLINE, "", null, false, 16602, 16603, 16601, 0);
            new ScreenProtoModel("SN-1", "127.0.0.1", 1920, 1080, "Hall", "admin", "123456", 16603, 16674,
                ScreenStateEnum.OFFLINE, "", null, false, 16602, 16603, 16601, 0);
            var rows = new DBLoader().Load().Where(s => s.Sn == "SN-1").ToList();
            LocalDatabaseRun.Result($"{rows.Count} {rows[0].Sn} {rows[0].Ip} {rows[0].Alias} {rows[0].BusinessPort}");
        }

        [Fact]
        public void PrivacyFlagIsKeptWhenTheTerminalIsLoaded()
        {
            Assert.Equal("True", LocalDatabaseRun.Run(LoadPrivateTerminalTwice));
        }

        private static void LoadPrivateTerminalTwice()
        {
            var found = new ScreenProtoModel("SN-2", "127.0.0.1", 1920, 1080, "Lobby", "admin", "123456", 16603, 16674,
                ScreenStateEnum.OFFLINE, "", null, false, 16602, 16603, 16601, 0);
            found.IsPrivacy = true;
            found.Save2DB();
            // As LoadScreenlist builds the list at each start.
            new ScreenProtoModel(new DBLoader().Load().Single(s => s.Sn == "SN-2"));
            LocalDatabaseRun.Result(new ScreenProtoModel(new DBLoader().Load().Single(s => s.Sn == "SN-2")).IsPrivacy.ToString());
        }
    }
}
