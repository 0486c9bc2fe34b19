using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Evtavo.Platform.PCInfo;

namespace Evtavo.Platform.Global
{
    /// <summary>
    /// The program's shared state: the open main windows, the run flags the views set, and the facts
    /// about this PC and program that reports carry (read from the settings and the network interfaces).
    /// </summary>
    public static class GlobalVariable
    {
        public const int MAX_BGMUSIC_COUNT = 10;

        /// <summary>Polls of an asynchronous answer and the milliseconds between them (30 s in all).</summary>
        public static int AsynchronousWaitingTimes = 300;
        public static int AsynchronousWaitingStep = 100;

        // The windows are kept as object, so that this class also loads where WPF does not (the logic below the
        // views runs under Mono in the tests).
        private static object mainWindow, ctrlWindowValue, playListEditWindow, equipmentSelfTestWindow;
        public static Window MainWindow { get { return (Window)mainWindow; } set { mainWindow = value; } }
        public static Window ctrlWindow { get { return (Window)ctrlWindowValue; } set { ctrlWindowValue = value; } }
        public static Window PlayListEditWindow { get { return (Window)playListEditWindow; } set { playListEditWindow = value; } }
        public static Window EquipmentSelfTestWindow { get { return (Window)equipmentSelfTestWindow; } set { equipmentSelfTestWindow = value; } }

        public static ExpressInfo G_ExpressInfo = new ExpressInfo();

        /// <summary>Encryption code per terminal SN, from the password login.</summary>
        public static Dictionary<string, string> ECodeDic = new Dictionary<string, string>();
        /// <summary>Online upgrade answer (JSON) per product name.</summary>
        public static Dictionary<string, string> UGInfo = new Dictionary<string, string>();

        public static bool IsPlaying;
        public static bool IsOnPlay;
        public static bool IsPlayDark;
        public static bool IsAutoPlay;
        public static bool IsAutoOpenPlay;
        public static bool IsDiagnose;
        public static bool IsAddNewEditWin;
        public static bool IsModifyUserDefine;
        public static bool IsShowPublicnetConfig;
        public static bool IsOnlineUGFlag;
        public static bool IsMissingPassword;
        public static bool IsDHCPOpened;
        public static bool IsAutoConnectOpen;
        public static string AutoConnectTime;
        public static string PlayPath;
        public static int AudioListID;

        public static string ProgramUpDir = System.IO.Path.Combine(ConfigFileManager.TempFilePath, "ProgramUp");

        public const string Platform_Type = "PC";
        public const string App_Name = "ViPlexExpress";

        public static string CurrentLanguage => ConfigFileManager.GetValueByKey("CurrentLanguage");
        public static string ExpressWorkMode => ConfigFileManager.GetValueByKey("SoftwareMode");
        public static string ExpressVersion => ConfigFileManager.GetValueByKey("Version", (int)ConfigFileManager.UserConfigType.EnumSystemInfo);

        /// <summary>This user's key for reports, made once and kept in the settings.</summary>
        public static string UserKey => ConfigFileManager.GetAndCreateValueByKey("UserKey", Guid.NewGuid().ToString("N"));
        public static string DistinctID => UserKey;

        public static string OsName => Environment.OSVersion.VersionString;
        public static string MacList => string.Join(",", PCInfoHelper.GetMacList());

        /// <summary>The first IPv4 address of an interface that is up, other than loopback.</summary>
        public static string LocalIp => PCInfoHelper.GetIpList().FirstOrDefault(ip => !ip.StartsWith("127.")) ?? "127.0.0.1";

        /// <summary>Seconds since 1970-01-01 UTC.</summary>
        public static long TimeStamp => DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    }
}
