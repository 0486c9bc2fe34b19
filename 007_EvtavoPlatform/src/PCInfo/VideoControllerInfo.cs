/*
 * Carries the Win32_VideoController values read by PCInfoHelper; every field is a string, so
 * 'UnKnow' fits any of them.
 */
using Newtonsoft.Json;

namespace Evtavo.Platform.PCInfo
{
    public class VideoControllerInfo
    {
        public string Name { get; set; }
        public string DeviceID { get; set; }
        public string AdapterRAM { get; set; }
        public string AdapterDACType { get; set; }
        public string Monochrome { get; set; }
        /// <summary>
        /// JsonIgnore keeps InstalledDisplayDrivers out of Newtonsoft.Json serialization in both
        /// directions.
        /// </summary>
        [JsonIgnore]
        public string InstalledDisplayDrivers { get; set; }
        public string DriverVersion { get; set; }
        public string VideoProcessor { get; set; }
        public string VideoArchitecture { get; set; }
        public string VideoMemoryType { get; set; }

    }
}
