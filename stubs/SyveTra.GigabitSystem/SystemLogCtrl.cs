// Stand-in for the maker's SyveTra.GigabitSystem.Log.SystemLogCtrl (not served): writes each line to System.Diagnostics.Trace with its level as category.
using System.Diagnostics;

namespace SyveTra.GigabitSystem.Log
{
    public static class SystemLogCtrl
    {
        public static void Debug(string msg) { Trace.WriteLine(msg, "Debug"); }

        public static void Info(string msg) { Trace.WriteLine(msg, "Info"); }

        public static void Warn(string msg) { Trace.WriteLine(msg, "Warn"); }

        public static void Error(string msg) { Trace.WriteLine(msg, "Error"); }
    }
}
