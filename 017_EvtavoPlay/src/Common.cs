/*
 * Shared defaults and the process-wide base path that agents fill in once and read afterwards.
 */
namespace Evtavo.Play
{
    using System;

    public static class Common
    {
        public const EnNovaPlayerTopPattern defaultEnNovaPlayerTopPattern = EnNovaPlayerTopPattern.Always;
        public const string defaultHotKey = "Ctrl+h";
        public const bool defaultVisble = true;
        public static String basePath = "";
    }
}
