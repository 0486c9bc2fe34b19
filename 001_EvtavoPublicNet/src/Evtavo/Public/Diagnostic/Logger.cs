/*
 * Routes log messages through System.Diagnostics.Trace, using a lazily created singleton whose
 * constructor replaces the process-wide Trace listeners with a LogerTraceListener. The static
 * level methods work without the instance, but their output reaches that listener only after
 * Instance has first been read. Each level method writes the message twice: once through WriteLine
 * with a level category, and once through a Trace level call with the tag prefixed. Debug, Error
 * and Info forward to d, e and i, while the hex dump writes to SystemLogCtrl rather than Trace.
 */
using System;
using System.IO;
using Evtavo.Public.Util;

namespace Evtavo.Public.Diagnostic
{
    // Log工具
    public class Logger
    {
        public static bool isDebug = true;
        private static readonly string TAG = "";

        private static Logger instance;

        // 获得Log实例
        public static Logger Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new Logger();
                }
                return instance;
            }
        }

        private Logger()
        {
            // Clearing first removes any listener registered earlier, so Trace output goes only to
            // LogerTraceListener.
            System.Diagnostics.Trace.Listeners.Clear();
            System.Diagnostics.Trace.Listeners.Add(new LogerTraceListener());
        }

        public static void i(String tag, String msg)
        {
            System.Diagnostics.Trace.WriteLine(msg, "Info");
            // With tag "Net" and msg "up", this gives WriteLine("up", "Info") followed by
            // TraceInformation("Net:up").
            System.Diagnostics.Trace.TraceInformation(tag + ":" +msg);
        }

        public static void d(String tag, String msg)
        {
            System.Diagnostics.Trace.WriteLine(msg, "Debug");
            System.Diagnostics.Trace.TraceInformation(tag + ":" + msg);
        }

        public static void e(String tag, String msg)
        {
            System.Diagnostics.Trace.WriteLine(msg, "Error");
            System.Diagnostics.Trace.TraceError(tag + ":" +msg);
        }

        public static void w(String tag, String msg)
        {
            System.Diagnostics.Trace.WriteLine(msg, "Warning");
            System.Diagnostics.Trace.TraceWarning(tag + ":" +msg);
        }

        public static void Debug(String tag, String msg)
        {
            d(tag, msg);
        }

        public static void Error(String tag, String msg)
        {
            e(tag, msg);
        }

        public static void Info(String tag, String msg)
        {
            i(tag, msg);
        }

        /**
         * 以16进制输出字符串
         * 
         * @param buffer
         */
        public static void outputHexString(String tag, byte[] buffer)
        {
            if (buffer != null)
            {
                Nova.LCT.GigabitSystem.Log.SystemLogCtrl.Info("output begin:");
                // Each byte becomes its own Info entry between the begin and end markers, so an
                // empty buffer logs only the two markers.
                for (int k = 0; k < buffer.Length; k++)
                {
                    Nova.LCT.GigabitSystem.Log.SystemLogCtrl.Info(XBitConverter.ToHexString(buffer[k]));
                }
                Nova.LCT.GigabitSystem.Log.SystemLogCtrl.Info("\noutput end");
            }
        }
    }
}
