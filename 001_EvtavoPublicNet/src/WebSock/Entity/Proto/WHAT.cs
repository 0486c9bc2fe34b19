/*
 * Message category codes for the protocol.
 */
using Evtavo.Public.Net.WebSock.Entity.Proto;

namespace Evtavo.Public.Net.WebSock.Entity.Proto
{
    public enum WHAT
    {
        /// <summary>
        /// Codes 0 to 5 are consecutive, and then the numbering jumps to 12, leaving 6 to 11
        /// unused.
        /// </summary>
        WHAT_LOGIN = 0,
        WHAT_VERSION = 1, 
        WHAT_FILE = 2, 
        WHAT_HEART_BEAT = 3, 
        WHAT_PACKAGE_MANAGER = 4, 
        WHAT_ROUTER_LOGIN = 5, 
        WHAT_UPDATE = 12, 
        WHAT_LOGOUT = 13, 
        WHAT_RELOAD = 15, 
        WHAT_TIME_ZONE = 16, 
        WHAT_WIFI_AP = 17, 
        WHAT_ACCOUNT = 18, 
        WHAT_WIFI = 19, 
        WHAT_DISPLAY_TEST = 20, 
        WHAT_SCREEN_USER_INFO = 21, 
        WHAT_SYS_ADVANCED = 22, 
        WHAT_SCREEN_SHOT = 23, 
        WHAT_SCREEN_BRIGHTNESS = 24, 
        WHAT_COLOR_TEMPERATURE = 25, 
        WHAT_ENV_BRIGHTNESS = 26, 
        WHAT_SCREEN_ATTRIBUTE = 27, 
        WHAT_SCREEN_COLOR_DIFF = 28, 
        WHAT_SCREEN_UNIT_TEMP = 29, 
        WHAT_PLAYLIST = 30, 
        WHAT_SCREEN_POWER = 31, 
        WHAT_PLAYER_BINDING = 32, 
        WHAT_MONITOR = 33, 
        WHAT_ETHERNET = 34, 
        WHAT_MOBILE_NETWORK = 35, 
        WHAT_PICKER_RECEIVER = 36, 
        WHAT_ICARE_CONFIG = 37, 
        WHAT_VOLUME = 38, 
        WHAT_VIDEO_CONTROL = 39, 
        /// <summary>
        /// After 39 the numbering resumes at 48, so 40 to 47 carry no name.
        /// </summary>
        WHAT_DIAGNOSE = 48, 
        WHAT_FUNC_TEST = 49, 
        WHAT_NET_TIMING = 50, 
        WHAT_FONT = 51, 
        WHAT_DISPLAY_CONFIG = 52, 
        WHAT_LOG = 53, 
        WHAT_MONITOR_CONFIG = 54, 
        WHAT_3_GENERATION_PROTOCOL = 55, 
        WHAT_PRODUCT_DEVICE = 56, 
        WHAT_ARRAY_CHANGE = 57, 
        WHAT_DAEMON_SERVICE = 58, 
        WHAT_DOWNLOAD = 59, 
        WHAT_REVISE = 60, 
        /// <summary>
        /// Codes 61 to 63 are skipped before this member.
        /// </summary>
        WHAT_PLAYER_ACCESSOR = 64, 
        WHAT_PLAY_CTRL_BACKEND = 65, 
        WHAT_FUNC_CONFIG = 66, 
        WHAT_DETECT_POINT = 67, 
        WHAT_GET_PATH = 68, 
        WHAT_RECOVER_SCREEN = 69,
        /// <summary>
        /// Far above the rest of the range, so a lookup table sized by the largest smaller code,
        /// 69, would not cover it.
        /// </summary>
        WHAT_PLAYER_STATE = 1282
    }
}
