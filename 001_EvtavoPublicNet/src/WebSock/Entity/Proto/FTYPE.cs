/*
 * Kinds of playback entity, numbered 1 to 5.
 */
namespace Evtavo.Public.Net.WebSock.Entity.Proto
{
    public enum FTYPE
    {
        FTYPE_PLAYER = 1,
        FTYPE_PLAYTASK = 2,
        FTYPE_PAGE = 3,
        FTYPE_WCONTAINER = 4,
        FTYPE_MEDIA = 5
    }
}
