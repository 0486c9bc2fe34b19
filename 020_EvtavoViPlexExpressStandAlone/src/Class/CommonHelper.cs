/*
 * Keeps one shared helper, created lazily on first request, and maps the running system's major
 * and minor version numbers onto a small enum of Windows releases, falling back to UNKNOWN for
 * anything it does not match.
 */
using System;

namespace Evtavo.ViPlex.Express.StandAlone.Class
{
    public class CommonHelper
    {
        private static CommonHelper _instance;
        public static CommonHelper GetInstance()
        {
            if (_instance == null )
            {
                _instance = new CommonHelper();
            }
            return _instance;
        }

        public WindowsVersion GetWindowsVersion()
        {
            Version ver = Environment.OSVersion.Version;
            //获取系统类型  
            WindowsVersion type = WindowsVersion.UNKNOWN;
            // Major 6 with minor 1 gives WIN7 and minor 2 gives WIN8; any other minor under 6,
            // such as 6.0 or 6.3, gives WIN8_1. Major 10 gives WIN10, and every other major stays
            // UNKNOWN.
            switch (ver.Major)
            {
                case 6:
                    if (ver.Minor == 1)
                    {
                        type = WindowsVersion.WIN7;
                    }
                    else if (ver.Minor== 2)
                    {
                        type = WindowsVersion.WIN8;
                    }
                    else
                    {
                        type = WindowsVersion.WIN8_1;
                    }
                    break;
                case 10:
                    type = WindowsVersion.WIN10;
                    break;
            }
            return type;
        }
    }
    public enum WindowsVersion
    {
        UNKNOWN,
        WIN7,
        WIN8,
        WIN8_1,
        WIN10,
    }
}
