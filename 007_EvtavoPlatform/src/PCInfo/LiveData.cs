/*
 * Captures a timestamp and the configured Version setting when an instance is constructed.
 */
using System;

using Evtavo.Platform.Global;
using Evtavo.Platform.JsonConvert;

namespace Evtavo.Platform.PCInfo
{
    public class LiveData
    {
        public String Time { get; set; } = DateTime.Now.ToString("s");

        public String Version { get; set; } = ConfigFileManager.GetValueByKey("Version", ConfigFileType.Setting);
    }
}
