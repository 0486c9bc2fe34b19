/*
 * Replays the steps the program runs before any window opens, each in a fresh AppDomain loaded
 * with the shipped .exe.config, and folds what it sees into one string that the tests compare.
 * Covers moving an earlier user's settings and database forward, choosing the start language,
 * reading the shipped system info and spotting a typed hidden word.
 */
using System;
using System.Configuration;
using System.IO;
using Dapper;
using Evtavo.Platform.BLL.OnlineUG;
using Evtavo.Platform.DAL.Helper;
using Evtavo.Platform.Global;
using Evtavo.Platform.Language;
using Evtavo.Platform.Model.Dal.Helper.UpgradeDB;
using Evtavo.Platform.PCInfo;
using Evtavo.Tests.P022;
using Evtavo.ViPlex.Express;
using Xunit;
using Keys = System.Windows.Forms.Keys;

namespace Evtavo.Tests.P008
{
    // What runs below the windows when the program starts, with the files the
    // program ships beside it (its .exe.config, File\ConfigFile, Language). Each start is a fresh
    // AppDomain with the program's config file and a new user folder.
    [Collection("P022 local database")]
    public class StartTests
    {
        private static readonly string Startup = AppDomain.CurrentDomain.BaseDirectory;
        /// <summary>
        /// Each run is given this config, so ConfigurationManager.AppSettings, such as
        /// ConfigFileVersion, comes from the program's own file.
        /// </summary>
        private static readonly string Config = Path.Combine(Startup, "Evtavo.ViPlex.Express.exe.config");

        [Fact]
        public void StartMigratesTheSettingsAndUpgradesTheDatabase()
        {
            // Expected: the settings move from V0.9.0 to V1.0.0 and keep EN, the database version
            // steps from M10 to the script's M11, the script's table exists, and a DB.bak copy is
            // left.
            Assert.Equal("V1.0.0 EN|V1.2.0.S3.M11 probe bak", UpgradeWithScript("CREATE TABLE p008_probe (id INTEGER);"));
        }

        // An upgrade script's line comment hides none of the statements after it.
        [Fact]
        public void UpgradeScriptWithALineCommentRunsWhole()
        {
            Assert.Equal("V1.0.0 EN|V1.2.0.S3.M11 probe bak", UpgradeWithScript("-- the probe table\nCREATE TABLE p008_probe (id INTEGER);"));
        }

        private static string UpgradeWithScript(string script)
        {
            string scripts = Path.Combine(System.Windows.Forms.Application.StartupPath, "db");
            Directory.CreateDirectory(scripts);
            // The file name is the version the database is expected to reach once this script has
            // run.
            File.WriteAllText(Path.Combine(scripts, "V1.2.0.S3.M11.sql"), script);
            try
            {
                return LocalDatabaseRun.Run(UpgradeAnEarlierUser, Config);
            }
            finally
            {
                // The folder is removed afterwards so the script does not reach later runs that
                // use the same startup folder.
                Directory.Delete(scripts, true);
            }
        }

        private static void UpgradeAnEarlierUser()
        {
            // A user of an earlier version: older settings and database.
            ConfigFileManager.SetKeyAndValue("ConfigFileVersion", "V0.9.0");
            ConfigFileManager.SetKeyAndValue("CurrentLanguage", "EN");
            ConfigFileManager.SetKeyAndValue("DatabaseVersion", "V1.2.0.S3.M10");
            string db = Path.Combine(ConfigFileManager.ConfigPath, "DB.SQLite");
            Db.CreateIfMissing(db);

            // StartModeSelectWindow.PublicLoad's steps.
            if (ConfigFileManager.GetValueByKey("ConfigFileVersion") != ConfigurationManager.AppSettings["ConfigFileVersion"])
            {
                // This runs only when the saved version differs from the config's value, as the
                // saved V0.9.0 does here.
                ConfigFileManager.CompareConfigFile(ConfigFileType.SysConfig);
            }
            // Upgrade runs before UpgradeForSql, in the same order PublicLoad uses.
            DBUpgradeManager.Upgrade();
            DBUpgradeManager.UpgradeForSql();

            string probe;
            using (var connection = Db.GetInstance().Context())
            {
                // The probe table is looked up in sqlite_master, so "probe" shows that the
                // script's statement ran.
                probe = connection.QueryFirstOrDefault<string>("SELECT name FROM sqlite_master WHERE name = 'p008_probe'") == null ? "no probe" : "probe";
            }
            LocalDatabaseRun.Result(ConfigFileManager.GetValueByKey("ConfigFileVersion") + " " + ConfigFileManager.GetValueByKey("CurrentLanguage") + "|"
                + ConfigFileManager.GetValueByKey("DatabaseVersion") + " " + probe + " "
                + (File.Exists(Path.Combine(ConfigFileManager.ConfigPath, "DB.bak")) ? "bak" : "no bak"));
        }

        [Fact]
        public void StartLanguageIsTheSavedOneWhenShippedElseChinese()
        {
            // The program's Language folder, beside the program (here the test host).
            string folder = Path.Combine(System.Windows.Forms.Application.StartupPath, "Language");
            // The shipped language files are copied to where the program looks for them, which can
            // differ from the test's base folder.
            Directory.CreateDirectory(folder);
            foreach (string file in Directory.GetFiles(Path.Combine(Startup, "Language")))
                File.Copy(file, Path.Combine(folder, Path.GetFileName(file)), true);
            try
            {
                // ZH when nothing is saved, FR for a saved lower-case fr, and ZH again for DE,
                // which has no shipped file.
                Assert.Equal("ZH FR ZH", LocalDatabaseRun.Run(ChooseLanguages, Config));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        private static void ChooseLanguages()
        {
            string none = new Language().ChooseStartLanguage();
            ConfigFileManager.SetKeyAndValue("CurrentLanguage", "fr");
            string fr = new Language().ChooseStartLanguage();
            ConfigFileManager.SetKeyAndValue("CurrentLanguage", "DE");
            LocalDatabaseRun.Result(none + " " + fr + " " + new Language().ChooseStartLanguage());
        }

        [Fact]
        public void ShippedSystemInfoGivesTheVersionAndTheVModeStartValues()
        {
            // V2.0.0, code 150001, not OEM and named ViPlex Express; -1 means the saved Version
            // holds no CTM, and CheckIsisOEM also reports no OEM.
            Assert.Equal("V2.0.0 150001 False ViPlex Express|-1 False", LocalDatabaseRun.Run(ReadSystemInfo, Config));
        }

        private static void ReadSystemInfo()
        {
            // What the title bars, the usage reports (ExpressInfo) and PlaylistViewModelStandAlone's constructor read
            // (its "CTM" version test and IsOem decide CanCheckVersion); its WPF resources do not load under Mono.
            ExpressInfo info = ExpressInfoHelper.GetExpressInfo();
            LocalDatabaseRun.Result(GlobalVariable.ExpressVersion + " " + info.VersionCode + " " + info.IsOEM + " " + info.OEMName + "|"
                + ConfigFileManager.GetValueByKey("Version", (int)ConfigFileManager.UserConfigType.EnumSystemInfo).IndexOf("CTM") + " " + SelfUpgradeBLL.CheckIsisOEM());
        }

        [Fact]
        public void HiddenWordIsReportedOnceTypedInOrder()
        {
            var monitor = new KeyboardIncantationMonitor();
            var inc = (KeyboardIncantationMonitor.KeysIncantation)monitor.NewIncantation();
            foreach (char c in "DEBUGMODE")
                inc.AddKey((Keys)c);
            int reports = 0;
            inc.IncantationCantillatedReport += _ => reports++;
            monitor.AddIncantation(inc);

            // The first DEBUGMO is broken by X, the next DEBUGMODE completes the word, and the
            // trailing DEBUG stops short, so there is exactly one report.
            foreach (char c in "DEBUGMOXDEBUGMODEDEBUG")
                monitor.Append((Keys)c);
            Assert.Equal(1, reports);
        }
    }
}
