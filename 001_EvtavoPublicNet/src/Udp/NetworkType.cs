/*
 * Network interface kinds; Ethernet is zero, so it is the default.
 */
namespace Evtavo.Public.Net.Udp
{
    public enum NetworkType
    {

        Ethernet = 0,

        Wifi = 1,
    }
}
