/*
 * Data contract holding a Wi-Fi SSID, security type and password.
 */
using Evtavo.Platform.ViewModel;
using System.Runtime.Serialization;

namespace Evtavo.Platform.DAL.Player.Access.Network
{
    [DataContractAttribute]
    public class WifiAccountInfo
    {
        [DataMemberAttribute(Name = "ssid")]
        public string Ssid { get; set; }

        [DataMemberAttribute(Name = "security")]
        public string Security { get; set; }

        [DataMemberAttribute(Name = "password")]
        public string Password { get; set; }

        /// <summary>
        /// This is the only constructor; it takes all three values, and there is no parameterless
        /// one.
        /// </summary>
        public WifiAccountInfo(string ssid, string security, string password)
        {
            Ssid = ssid;
            Security = security;
            Password = password;
        }
    }
}
