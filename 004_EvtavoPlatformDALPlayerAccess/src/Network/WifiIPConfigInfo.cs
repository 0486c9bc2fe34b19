/*
 * Public fields describing a Wi-Fi connection, with optional static IP settings: gateway, address,
 * mask and a DNS array.
 */
namespace Evtavo.Platform.DAL.Player.Access.Network
{
    public class WifiIPConfigInfo
    {
        public string ssid;
        public string password;
        public bool isStaticIp;
        /// <summary>
        /// hiddenSSID is a string here, while WiFiAPStationState stores it as a bool.
        /// </summary>
        public string hiddenSSID;
        public string security;
        public string gateWay;
        public string ip;
        public string mask;
        public string[] dns;
    }
}
