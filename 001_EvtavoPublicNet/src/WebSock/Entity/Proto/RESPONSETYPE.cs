/*
 * Response status codes; value 1 is not defined.
 */
namespace Evtavo.Public.Net.WebSock.Entity.Proto
{
    public enum RESPONSETYPE
    {
        RESPONSE_OK = 0,
        RESPONSE_ERROR = 2
    }
}
