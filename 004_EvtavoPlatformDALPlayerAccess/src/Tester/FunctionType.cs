/*
 * Eight function kinds, numbered 0 to 7 in declaration order.
 */
namespace Evtavo.Platform.DAL.Player.Access.Tester
{
    public enum FunctionType
    {
        INTERNAL_SD,
        MOMORY,
        ETHERNET,
        WIFI_STATION,
        MT_4G,
        USB1,
        USB2,
        PLAY,
    }
}
