/*
 * Maps three JSON keys, SSH_SYS, SSH and MonitorWeb, to boolean properties whose names add an Is
 * prefix; each is a plain field-backed flag that is false by default.
 */
using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace Evtavo.Platform.Configs
{

    /// <summary>
    /// Under Json.NET, DataContract makes serialization opt-in, so only the JsonProperty-tagged
    /// members are read or written.
    /// </summary>
    [DataContract]
    public class DevService
    {
        private bool _isSSH_SYS;
        [JsonProperty("SSH_SYS")]
        public bool IsSSH_SYS
        {
            get { return _isSSH_SYS; }
            set { _isSSH_SYS = value; }
        }

        private bool _isSSH;
        [JsonProperty("SSH")]
        public bool IsSSH
        {
            get { return _isSSH; }
            set { _isSSH = value; }
        }


        private bool _isMonitorWeb;
        [JsonProperty("MonitorWeb")]
        public bool IsMonitorWeb
        {
            get { return _isMonitorWeb; }
            set { _isMonitorWeb = value; }
        }
    }
}
