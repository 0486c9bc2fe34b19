using System.Linq;
using Evtavo.Platform.Global;
using Evtavo.Tests.P022;
using Evtavo.ViPlex.Express.StandAlone.ViewModel;
using Xunit;

namespace Evtavo.Tests.P020
{
    // V mode's play window settings for a new user. A program window's Loaded
    // (PlaylistViewModelStandAlone) seeds them from the shipped File\ConfigFile\VModeConfig.json; PreviewBLL.StartPlayDark
    // reads the place, size, top mode and hot key under ConfigFileType.Local, the tip window (ShowPreviewTips) the hot
    // key under ConfigType.VMode, and the play settings window (PlaySettingViewModel) reads and saves them under
    // ConfigFileType.Local. The windows and the native player do not run under Mono: the steps are their
    // ConfigFileManager calls, in the program's order.
    [Collection("P022 local database")]
    public class PlaySettingsTests
    {
        [Fact]
        public void FirstStartSeedsTheShippedSettings_ThePlayWindowAndTipReadWhatThePlaySettingsSave()
        {
            Assert.Equal("seeded|False 0 0 512 512 2 Ctrl+H|Ctrl+H|settings 0 0 512 512 2 Ctrl+H|False 10 20 1920 1080 1 Ctrl+K|Ctrl+K|not seeded",
                LocalDatabaseRun.Run(FirstStartThenPlaySettings));
        }

        private static void FirstStartThenPlaySettings()
        {
            // A program opened new (isEdit false): its window's Loaded.
            string first = Loaded();
            string seeded = PlayWindow() + "|" + Tip();

            var settings = new PlaySettingViewModel();
            string shown = $"settings {settings.X} {settings.Y} {settings.W} {settings.H} {settings.TopMode} {settings.HotKey}";
            settings.X = 10;
            settings.Y = 20;
            settings.W = 1920;
            settings.H = 1080;
            settings.TopMode = 1;
            settings.HotKey = "Ctrl+K";
            // ConfirmCommand's writes (it then shows the play window again through the native player).
            ConfigFileManager.SetKeyAndValue("x", settings.X.ToString(), ConfigFileType.Local);
            ConfigFileManager.SetKeyAndValue("y", settings.Y.ToString(), ConfigFileType.Local);
            ConfigFileManager.SetKeyAndValue("w", settings.W.ToString(), ConfigFileType.Local);
            ConfigFileManager.SetKeyAndValue("h", settings.H.ToString(), ConfigFileType.Local);
            ConfigFileManager.SetKeyAndValue("SameAsWindow", settings.SameAsWindow.ToString(), ConfigFileType.Local);
            ConfigFileManager.SetKeyAndValue("TopMode", settings.TopMode.ToString(), ConfigFileType.Local);
            ConfigFileManager.SetKeyAndValue("DefaultHotKey", settings.HotKey, ConfigFileType.Local);

            LocalDatabaseRun.Result(first + "|" + seeded + "|" + shown + "|" + PlayWindow() + "|" + Tip() + "|" + Loaded());
        }

        [Fact]
        public void PreferenceSavedBeforeTheFirstProgram_TheFirstStartStillSeeds()
        {
            Assert.Equal("seeded|False 0 0 512 512 2 Ctrl+H|true", LocalDatabaseRun.Run(PreferenceFirst));
        }

        private static void PreferenceFirst()
        {
            // V mode's preferences window saves auto start in the player's settings before any program is opened.
            ConfigFileManager.SetKeyAndValue("AutoStart", "true", ConfigFileLocationEnum.VplayerConfigFile);
            LocalDatabaseRun.Result(Loaded() + "|" + PlayWindow() + "|" + ConfigFileManager.GetValueByKey("AutoStart", ConfigFileLocationEnum.VplayerConfigFile));
        }

        /// <summary>PlaylistViewModelStandAlone.Loaded's settings steps; "seeded" when the first-run block runs.</summary>
        private static string Loaded()
        {
            if (ConfigFileManager.CheckConfigFileExist(ConfigFileManager.ConfigType.VMode) && ConfigFileManager.GetValueByKey("HasShowSetting", ConfigFileManager.ConfigType.VMode) == null)
                ConfigFileManager.SetKeyAndValue("HasShowSetting", "true", ConfigFileManager.ConfigType.VMode);
            if (!ConfigFileManager.CheckConfigFileExist(ConfigFileManager.ConfigType.VMode) || ConfigFileManager.GetValueByKey("HasShowSetting", ConfigFileManager.ConfigType.VMode) == "false")
            {
                ConfigFileManager.CreateVModeConfig(false);
                ConfigFileManager.SetKeyAndValue("HasShowSetting", "true", ConfigFileManager.ConfigType.VMode);
                return "seeded";
            }
            return "not seeded";
        }

        /// <summary>What StartPlayDark reads.</summary>
        private static string PlayWindow()
        {
            return string.Join(" ", new[] { "SameAsWindow", "x", "y", "w", "h", "TopMode", "DefaultHotKey" }.Select(k => ConfigFileManager.GetValueByKey(k, ConfigFileType.Local)));
        }

        private static string Tip()
        {
            return ConfigFileManager.GetValueByKey("DefaultHotKey", ConfigFileManager.ConfigType.VMode);
        }
    }
}
