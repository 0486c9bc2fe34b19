using System.IO;
using System.Linq;
using Dapper;
using Evtavo.Platform.DAL;
using Evtavo.Platform.DAL.Helper;
using Evtavo.Platform.Global;
using Evtavo.Platform.Model.DBModel;
using Evtavo.Platform.Model.Dal.DapperExtensionsHelper.DataAccess;
using Evtavo.Platform.Model.Dal.Helper.UpgradeDB;
using Xunit;

namespace Evtavo.Tests.P022
{
    // The start of the program on a new machine (no database anywhere): the upgrade steps
    // create the database from the schema, back it up, and the DAL works on it.
    [Collection("P022 local database")]
    public class UpgradeTests
    {
        [Fact]
        public void UpgradeAtStartOnEmptyFolderCreatesTheDatabase()
        {
            Assert.Equal("True db bak|DuritionType ProductName FunctionConfig|0 playlists|server 1 Care",
                LocalDatabaseRun.Run(StartOnEmptyFolder));
        }

        private static void StartOnEmptyFolder()
        {
            // The personal folder is the config folder (as StartModeSelectWindow moves it there).
            ConfigFileManager.SetKeyAndValue("PersonalFolder", ConfigFileManager.ConfigPath);
            DBUpgradeManager.Upgrade();
            bool upgraded = DBUpgradeManager.UpgradeForSql();
            string folder = ConfigFileManager.ConfigPath;

            string columns;
            using (var connection = Db.GetInstance().Context())
            {
                var names = connection.Query<string>("SELECT name FROM pragma_table_info('nova_widgetContainer') UNION ALL SELECT name FROM pragma_table_info('nova_screenproto')").ToList();
                columns = string.Join(" ", new[] { "DuritionType", "ProductName", "FunctionConfig" }.Where(names.Contains));
            }
            int playlists = new PlaylistDataAccess().Count();
            // A user-defined server is added and listed through the hand-written SQL.
            DALGeneral<CareServer_UserDefinedServer>.GetInstance().Add(new CareServer_UserDefinedServer { name = "Care", url = "http://127.0.0.1:8080" });
            var servers = DALGeneral<CareServer_UserDefinedServer>.GetInstance().GetModelList();

            LocalDatabaseRun.Result($"{upgraded} {(File.Exists(Path.Combine(folder, "DB.SQLite")) ? "db" : "no db")} {(File.Exists(Path.Combine(folder, "DB.bak")) ? "bak" : "no bak")}"
                + $"|{columns}|{playlists} playlists|server {servers.Count} {servers[0].name}");
        }
    }
}
