/*
 * Message direction codes; values 4 and 5 are unused.
 */
namespace Evtavo.Public.Net.WebSock.Entity.Proto
{
    public enum PType
    {
        PTYPE_REQUEST = 1,
        PTYPE_RESPONSE = 2, 
        PTYPE_POST = 3, 
        PTYPE_GET = 6
    }
}
