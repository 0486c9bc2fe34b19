/*
 * Target application identifiers; each value is one more than the one before, starting from
 * APP_ID_ROUTER.
 */
namespace Evtavo.Public.Net.WebSock.Entity.Proto
{
    public enum AppIdentifier
    {
        APP_ID_ROUTER = 2130706433,
        APP_ID_HW_SERCICE = 2130706434,
        APP_ID_SCREEN_SERVICE = 2130706435,
        APP_ID_SYSSET = 2130706436,
        APP_ID_CONFIG_TEST = 2130706437, 
        APP_ID_MONITOR = 2130706438,
        APP_ID_LCT = 2130706439,
        APP_ID_DAEMON = 2130706440,
        APP_ID_SENSOR_BOARD = 2130706441,
        APP_ID_PLAYER_SERVICE = 2130706442,
        APP_ID_PLAYER = 2130706443
    }
}
