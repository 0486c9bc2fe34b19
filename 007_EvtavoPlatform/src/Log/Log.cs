/*
 * Static entry point whose overloads each forward to the shared LogGenerator instance; messages
 * are silently dropped there unless debug mode is enabled in configuration.
 */
using System;
using static Evtavo.Platform.Log.LogTypeEnum;

namespace Evtavo.Platform.Log
{
    public class Log
    {
        public static void WriteLog(string msg)
        {
            LogGenerator.GetInstance().WriteLog(msg);
        }

        public static void WriteLog(LogTypeEnum type,string msg)
        {
            LogGenerator.GetInstance().WriteLog(type, msg);
        }

        public static void WriteLog(Exception ex)
        {
            LogGenerator.GetInstance().WriteLog(ex);
        }
    }
}
