/*
 * Message header kinds; value 2 is not defined.
 */
namespace Evtavo.Public.Net.WebSock.Entity.Proto
{
    public enum HeaderType
    {
        HEADERTYPE_COMMON = 1,
        HEADERTYPE_HEARTBEAT = 3
    }
}
