/*
 * Configures log4net from a config file path resolved against the current working directory,
 * watches that file for edits, and stores a logger named after Logger; log stays null until Init
 * runs.
 */
using System.IO;
using System.Reflection;
using log4net;
using log4net.Config;
using log4net.Core;

namespace Evtavo.Platform.Log.LogForNet
{
    public class Logger
    {
        public static ILog log;

        public static void Init()
        {
            FileInfo configFileInfo = new FileInfo("File\\ConfigFile\\log4net.config");
            XmlConfigurator.ConfigureAndWatch(configFileInfo);
            log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        }
    }
}
