/*
 * Plain Wi-Fi AP or station state: an integer state, the SSID, password, security string and a
 * hidden-SSID flag.
 */
namespace Evtavo.Platform.DAL.Player.Access.Network
{
    public class WiFiAPStationState
    {
        public int state { get; set; }

        public string ssid { get; set; }

        public string password { get; set; }

        public string security { get; set; }

        public bool hiddenSSID { get; set; }
    }
}
