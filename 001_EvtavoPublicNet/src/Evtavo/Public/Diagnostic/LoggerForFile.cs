/*
 * Sends log messages at four levels through System.Diagnostics.Trace, using the level name as the
 * category. The single instance is created on first access. Creating it replaces the Trace
 * listeners registered so far with one LogerTraceListener.
 */
using System.Diagnostics;

namespace Evtavo.Public.Diagnostic
{
    /// <summary>
    /// 程序日志输出(System.Diagnostics.Trace)
    /// </summary>
    public class LoggerForFile : ILoger
    {
        /// <summary>
        /// Singleton 
        /// </summary>
        private static LoggerForFile instance;
        public static LoggerForFile Instance
        {
            get
            {
                if (instance==null)
                {
                    instance = new LoggerForFile();
                }
                return instance;
            }
        }
        private LoggerForFile() {
            // Clearing first means listeners added earlier, such as the default debugger-output
            // listener, no longer receive Trace output from this point.
            Trace.Listeners.Clear();
            Trace.Listeners.Add(new LogerTraceListener());
        }
        /// <summary>
        /// Debug
        /// </summary>
        /// <param name="msg"></param>
        public void Debug(object msg) {
            // Trace.WriteLine(object, string) writes the category, a colon and then the message's
            // ToString text.
            Trace.WriteLine(msg, "Debug");
        }
        /// <summary>
        /// Warn
        /// </summary>
        /// <param name="msg"></param>
        public void Warn(object msg) {
            Trace.WriteLine(msg, "Warn");
        }
        /// <summary>
        /// Info
        /// </summary>
        /// <param name="msg"></param>
        public void Info(object msg) {
            Trace.WriteLine(msg, "Info");
        }
        /// <summary>
        /// Error
        /// </summary>
        /// <param name="msg"></param>
        public void Error(object msg) {
            Trace.WriteLine(msg, "Error");
        }
    }
}
