/*
 * Appends request and response records to two text logs in a "Point" folder under the config path.
 * Each path property creates that folder if needed before returning its file path, so it exists
 * before any append.
 */
using Evtavo.Platform.Global;
using System.IO;

namespace Evtavo.Platform.PCInfo
{
    public class MessageLog
    {
        /// <summary>
        /// Computed on every access, so the folder check runs on each write and recreates the
        /// folder if it was deleted.
        /// </summary>
        public static string PointLogFilePath
        {
            get
            {
                var logConfigFilePath = Path.Combine(ConfigFileManager.ConfigPath, "Point");

                if (!Directory.Exists(logConfigFilePath))
                {
                    var dir = new DirectoryInfo(logConfigFilePath);

                    dir.Create();
                }

                logConfigFilePath = Path.Combine(logConfigFilePath, "pointlog.txt");

                return logConfigFilePath;
            }
        }

        public static string PointLogMoreFilePath
        {
            get
            {
                var logConfigFilePath = Path.Combine(ConfigFileManager.ConfigPath, "Point");

                if (!Directory.Exists(logConfigFilePath))
                {
                    var dir = new DirectoryInfo(logConfigFilePath);

                    dir.Create();
                }

                logConfigFilePath = Path.Combine(logConfigFilePath, "pointlogmore.txt");

                return logConfigFilePath;
            }
        }

        public static void WriteLog(string url, string json, string time, string result)
        {
            // Example: WriteLog("u", "{}", "t", "ok") appends "TIME:t, URL:u, JSON:{}, RESULT:ok "
            // followed by four CRLF pairs, which leave blank lines between records.
            string content = "TIME:" + time + ", URL:" + url + ", JSON:" + json + ", RESULT:" + result + " \r\n\r\n\r\n\r\n";

            FileManager.WriteToFileApped(PointLogFilePath, content);
        }

        /// <summary>
        /// Same record format as WriteLog, but written to the separate pointlogmore.txt file.
        /// </summary>
        public static void WriteLogMore(string url, string json, string time, string result)
        {
            string content = "TIME:" + time + ", URL:" + url + ", JSON:" + json + ", RESULT:" + result + " \r\n\r\n\r\n\r\n";

            FileManager.WriteToFileApped(PointLogMoreFilePath, content);
        }
    }
}
