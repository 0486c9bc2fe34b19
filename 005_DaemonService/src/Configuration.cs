/*
 * Reads named string settings from the running executable's appSettings section; ConfigUtilName
 * holds the key names callers pass in. getConfigByName returns null rather than throwing when a
 * key is absent or loading fails.
 */
using System.Configuration;
using System.Linq;

namespace DaemonService
{
    public class ConfigUtil
    {
        public static string getConfigByName(string name)
        {
            string value = null;
            try
            {
                // ConfigurationUserLevel.None opens the application-wide config, not a per-user
                // one, and it is reopened on every call rather than cached.
                Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                // Without this check, the indexer yields null for an unknown key and .Value
                // throws.
                if (config.AppSettings.Settings.AllKeys.Contains(name))
                {
                    value = config.AppSettings.Settings[name].Value;
                }
                else
                {
                    value = null;
                }
            }
            catch (System.Exception)
            {
                value = null;
            }
            return value;
        }
    }
    public class ConfigUtilName
    {
        /// <summary>
        /// These are appSettings keys; for example, getConfigByName(ConfigUtilName.PORT) looks up
        /// "SimplePort".
        /// </summary>
        public static readonly string IP = "SimpleIP";
        public static readonly string PORT = "SimplePort";
        public static readonly string PLAYER = "PlayerName";
        public static readonly string ROUTER = "RouterName";
        public static readonly string SCHEDULER = "ScheduleName";
        public static readonly string PROTO = "ProtoName";
        public static readonly string RESTARTBATFILE = "RestartBatFileName";
        public static readonly string INSTALLBATFILE = "InstallBatFileName";
        public static readonly string UNINSTALLBATFILE = "UninstallBatFileName";
        public static readonly string DAEMONSERVICE = "DaemonServiceName";
    }
}
