/*
 * Time-correction settings sent as JSON: an outer enable flag plus a nested "ntp" object that
 * holds its own enable flag and a server address. Both classes are filled only through their
 * constructors.
 */
using System.Runtime.Serialization;

namespace Evtavo.Public.Net.WebSock.Entity.Proto
{
    [DataContract()]
    public class CorrectTimeData
    {
        // 是否开启ntp校时
        [DataMember(Name = "enable")]
        public bool Enable;
        //ntp校时信息
        [DataMember(Name = "ntp")]
        public NtpData NtpData;
        public CorrectTimeData(bool bEnable, NtpData ntpData)
        {
            Enable = bEnable;
            NtpData = ntpData;
        }
    }

    [DataContract()]
    public class NtpData
    {
        // 是否开启ntp校时
        [DataMember(Name = "enable")]
        public bool Enable;
        // ntp服务器地址
        [DataMember(Name = "server")]
        public string Server;
        public NtpData(bool bEnable, string server)
        {
            Enable = bEnable;
            Server = server;
        }
    }
}
