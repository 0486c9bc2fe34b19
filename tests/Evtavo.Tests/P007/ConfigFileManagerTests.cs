/*
 * Checks that settings saved by ConfigFileManager survive into a new AppDomain: XDG_DATA_HOME
 * points at a throwaway folder, one domain writes, a second domain reads, and the reader hands its
 * text back through the domain data slot "result" that Run collects.
 */
using System;
using System.IO;
using Evtavo.Platform.Global;
using Xunit;

namespace Evtavo.Tests.P007
{
    /// <summary>
    /// Parallel runs are off because the test changes XDG_DATA_HOME, which the whole process
    /// shares.
    /// </summary>
    [CollectionDefinition("P007 user folder", DisableParallelization = true)]
    public class UserFolderCollection
    {
    }

    // CFG: settings written by one run of the program are read by the next. Each run is a fresh
    // AppDomain (a fresh ConfigFileManager) whose user folder is moved to a temporary one.
    [Collection("P007 user folder")]
    public class ConfigFileManagerTests
    {
        [Fact]
        public void ValuesWrittenAreReadAfterARestart_AbsentKeysReadNull()
        {
            string home = Path.Combine(Path.GetTempPath(), "p007-" + Guid.NewGuid().ToString("N"));
            string before = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", home);
            try
            {
                Run(Write);
                // EN because the second write replaced ZH, 1920 from the VMode store, and <null>
                // because w was never written to the default store.
                Assert.Equal("EN|1920|<null>", Run(Read));
                Assert.True(File.Exists(Path.Combine(home, "ViPlexExpress", "Config", "ViPlexExpressConfig.json")));
            }
            finally
            {
                // The old value is put back before the folder is deleted, so later code does not
                // resolve its user folder into a removed path.
                Environment.SetEnvironmentVariable("XDG_DATA_HOME", before);
                Directory.Delete(home, true);
            }
        }

        private static void Write()
        {
            ConfigFileManager.SetKeyAndValue("CurrentLanguage", "ZH");
            ConfigFileManager.SetKeyAndValue("CurrentLanguage", "EN");
            ConfigFileManager.SetKeyAndValue("w", "1920", ConfigFileManager.ConfigType.VMode);
        }

        private static void Read()
        {
            AppDomain.CurrentDomain.SetData("result", ConfigFileManager.GetValueByKey("CurrentLanguage") + "|"
                + ConfigFileManager.GetValueByKey("w", ConfigFileManager.ConfigType.VMode) + "|"
                + (ConfigFileManager.GetValueByKey("w") ?? "<null>"));
        }

        private static string Run(CrossAppDomainDelegate action)
        {
            // The new domain copies the current setup so that it loads the same test and program
            // assemblies.
            AppDomain domain = AppDomain.CreateDomain("run", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                domain.DoCallBack(action);
                return domain.GetData("result") as string;
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }
    }
}
