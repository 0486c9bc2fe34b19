using Evtavo.Platform.Global;

namespace Evtavo.Platform.PCInfo
{
    /// <summary>What the usage reports say about this program: work mode, version code, OEM and MACs.</summary>
    public class ExpressInfo
    {
        public string WorkMode { get; set; }
        public string VersionCode { get; set; }
        /// <summary>"True" or "False", as the system info holds it.</summary>
        public string IsOEM { get; set; } = "False";
        public string OEMName { get; set; }
        public string Mac { get; set; }
    }

    public static class ExpressInfoHelper
    {
        /// <summary>Read from the settings (work mode) and the system info; a missing OEM flag reads "False".</summary>
        public static ExpressInfo GetExpressInfo()
        {
            int systemInfo = (int)ConfigFileManager.UserConfigType.EnumSystemInfo;
            return new ExpressInfo
            {
                WorkMode = ConfigFileManager.GetValueByKey("SoftwareMode"),
                VersionCode = ConfigFileManager.GetValueByKey("VersionCode", systemInfo),
                IsOEM = ConfigFileManager.GetValueByKey("IsOEM", systemInfo) ?? "False",
                OEMName = ConfigFileManager.GetValueByKey("Title", systemInfo),
                Mac = GlobalVariable.MacList
            };
        }
    }
}
