/*
 * Message subtype codes. Several names share a value, 1 four times and 2 twice, so converting a
 * value back to a name may give any one of them.
 */
namespace Evtavo.Public.Net.WebSock.Entity.Proto
{
    public enum TYPE
    {
        TYPE_NULL = 0,
        TYPE_REBOOT = 1, 
        TYPE_SCREEN_ATTR = 1,
        TYPE_HEART_BEAT = 1, 
        TYPE_CORRECT_TIME = 2, 
        TYPE_SYNC_PLAY = 11,
        TYPE_BOUNDING = 1, 
        TYPE_PLAYER_LIST = 2, 
        TYPE_VERIFY_HOST = 3, 
        TYPE_CLEAR_ALL_MEDIAS = 5, 
        TYPE_TRAFFICS = 8, 
        TYPE_LOCAL_FOLDER_CHANGED = 15
    }
}
