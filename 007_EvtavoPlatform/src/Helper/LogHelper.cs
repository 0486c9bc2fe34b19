using System;
using System.IO;
using Evtavo.Platform.Global;

namespace Evtavo.Platform.Helper
{
    /// <summary>
    /// 日志帮助
    /// </summary>
    public static class LogHelper
    {
        /// <summary>
        /// The program's log4net logger (set by Logger.Init), under the name its callers read.
        /// </summary>
        public static log4net.ILog log => Evtavo.Platform.Log.LogForNet.Logger.log;

        /// <summary>
        /// 记录日志..
        /// </summary>
        /// <param name="tempExString">The temp ex string.</param>
        public static void AppendText(string tempExString)
        {
            // Failures are swallowed so logging an exception can never throw into the caller.
            try
            {
                string pFile = Path.Combine(ConfigFileManager.LogFilePath, "ExLog.txt");
                // Each entry starts on a new line with a millisecond-precision stamp, e.g.
                // "Time:2024-01-05 09:30:12:1234  " followed by the text.
                FileManager.WriteToFileAppend(pFile, "\r\n" + string.Format("Time:{0}  ", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:ffff")) + tempExString);
            }
            catch (Exception)
            {

            }
        }
    }

}
