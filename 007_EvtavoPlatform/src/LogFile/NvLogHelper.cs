/*
 * Wraps NLog in static methods that send each message to a logger chosen by module or file name.
 * GetLoggerHandle turns the name into a logger name with an "Nv." prefix and caches it in a
 * concurrent dictionary, so each name is resolved through LogManager once. Overloads without a
 * module write to running_log. Init loads the NLog configuration from the configured path.
 */
using System;
using System.Collections.Concurrent;
using NLog;
using Evtavo.Platform.Global;

namespace Evtavo.Platform.LogFile
{
    public class NvLogHelper
    {
        /// <summary>
        /// Used when no name is given. Its name is the same one the running_log module produces.
        /// </summary>
        private static readonly Logger AppLogger = LogManager.GetLogger("Nv.running_log");
        /// <summary>
        /// Cache of loggers keyed by the derived logger name, such as "Nv.PreviewLog".
        /// </summary>
        static readonly ConcurrentDictionary<string, Logger> LoggerDic = new ConcurrentDictionary<string, Logger>();

        private static Logger GetLoggerHandle(string fileName)
        {
            Logger result;
            if (string.IsNullOrEmpty(fileName))
            {
                result = AppLogger;
            }
            else
            {
                var loggerName = GetFileName(fileName);
                // Example: "C:\logs\my.app.log" becomes "my.app" and then "Nv.my_app". The dots
                // are replaced, presumably so they do not nest the logger name.
                loggerName = "Nv." + loggerName.Replace(".", "_");

                if (LoggerDic.TryGetValue(loggerName, out result))
                {
                    return result;
                }

                result = LogManager.GetLogger(loggerName);
                // If another thread has already added this name, TryAdd does nothing and the
                // logger returned here is still used.
                LoggerDic.TryAdd(loggerName, result);
            }
            return result;
        }

        private static string GetFileName(string fileName)
        {
            // Keeps only the text after the last backslash and then after the last slash, so both
            // path styles work.
            var name = fileName.IndexOf(@"\", StringComparison.Ordinal) >= 0 ? fileName.Substring(fileName.LastIndexOf(@"\", StringComparison.Ordinal) + 1) : fileName;
            name = name.IndexOf(@"/", StringComparison.Ordinal) >= 0 ? name.Substring(name.LastIndexOf(@"/", StringComparison.Ordinal) + 1) : name;
            // The extension is removed only when the dot is not the first character, so ".log"
            // stays as it is.
            if (name.IndexOf(@".", StringComparison.Ordinal) > 0)
            {
                name = name.Substring(0, name.LastIndexOf(@".", StringComparison.Ordinal));
            }
            return name;
        }

        public static void LogDebug(string msg)
        {
            LogDebug(LogModuleType.running_log, msg);
        }

        public static void LogInfo(string msg)
        {
            LogInfo(LogModuleType.running_log, msg);
        }

        public static void LogError(string msg, Exception exception = null)
        {
            LogError(LogModuleType.running_log, msg, exception);
        }

        public static void LogDebug(LogModuleType logModuleType, string msg)
        {
            // An enum's ToString gives the member name, so PreviewLog maps to logger
            // "Nv.PreviewLog".
            var logger = GetLoggerHandle(logModuleType.ToString());
            logger.Debug(msg);
        }

        public static void LogInfo(LogModuleType logModuleType, string msg)
        {
            var logger = GetLoggerHandle(logModuleType.ToString());
            logger.Info(msg);
        }

        public static void LogWarn(LogModuleType logModuleType, string msg)
        {
            var logger = GetLoggerHandle(logModuleType.ToString());
            logger.Warn(msg);
        }

        public static void LogWarn(string msg)
        {
            LogWarn(LogModuleType.running_log, msg);
        }


        [Obsolete]
        public static void LogInfo(string fileName, string msg)
        {
            var logger = GetLoggerHandle(fileName);
            logger.Info(msg);
        }

        public static void LogError(LogModuleType logModuleType, string msg, Exception exception = null)
        {
            var key = logModuleType.ToString();
            // With no exception, the message ends in " StackTrace:" followed by nothing.
            msg = msg + " StackTrace:" + exception?.StackTrace;
            var logger = GetLoggerHandle(key);
            logger.Error(exception, msg);
        }

        [Obsolete("Obsolete")]
        public static void Init()
        {
            try
            {
                // Errors while loading are written to the console instead of being thrown to the
                // caller.
                LogManager.LoadConfiguration(ConfigFileManager.LogConfigPath);
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
        }
    }
}
