using System;
using System.IO;

namespace Evtavo.Tests.P022
{
    [Xunit.CollectionDefinition("P022 local database", DisableParallelization = true)]
    public class LocalDatabaseCollection
    {
    }

    /// <summary>
    /// Runs one start of the program: a fresh AppDomain (fresh ConfigFileManager, SqlBaseFixture and
    /// DAL singletons) whose user folder, and so its DB.SQLite, is a new temporary folder. Shadow
    /// copying is off so that System.Data.SQLite finds SQLite.Interop.dll beside it. A configuration file, when given,
    /// is the program's settings file that the start reads.
    /// </summary>
    internal static class LocalDatabaseRun
    {
        public static string Run(CrossAppDomainDelegate action, string configurationFile = null)
        {
            string home = Path.Combine(Path.GetTempPath(), "p022-" + Guid.NewGuid().ToString("N"));
            string before = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", home);
            AppDomainSetup setup = AppDomain.CurrentDomain.SetupInformation;
            setup.ShadowCopyFiles = "false";
            if (configurationFile != null)
                setup.ConfigurationFile = configurationFile;
            AppDomain domain = AppDomain.CreateDomain("run", null, setup);
            try
            {
                domain.DoCallBack(action);
                return domain.GetData("result") as string;
            }
            finally
            {
                // The domain is not unloaded: Mono crashes unloading a domain that has used System.Data.SQLite.
                Environment.SetEnvironmentVariable("XDG_DATA_HOME", before);
                if (Directory.Exists(home))
                    Directory.Delete(home, true);
            }
        }

        public static void Result(string value)
        {
            AppDomain.CurrentDomain.SetData("result", value);
        }
    }
}
