/*
 * Appends each trace message to a per-day file in a Log folder under the application base
 * directory. WriteLine adds the time of day and a line end, then hands off to Write.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace Evtavo.Public.Diagnostic
{
    /// <summary>
    /// Appends every trace line, with its time, to Log\yyyy-MM-dd.log beside the program.
    /// </summary>
    public class LogerTraceListener : TraceListener
    {
        private static readonly object lockWrite = new object();

        public override void Write(string message)
        {
            // The static lock serialises appends from every instance and thread. Any failure to
            // create the folder or append the text is caught and dropped, so tracing never throws
            // into the caller.
            lock (lockWrite)
            {
                try
                {
                    string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log");
                    Directory.CreateDirectory(dir);
                    File.AppendAllText(Path.Combine(dir, DateTime.Now.ToString("yyyy-MM-dd") + ".log"), message);
                }
                catch (Exception)
                {
                }
            }
        }

        public override void WriteLine(string message)
        {
            Write(DateTime.Now.ToString("HH:mm:ss.fff ") + message + Environment.NewLine);
        }
    }
}
