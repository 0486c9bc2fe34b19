/*
 * Protocol version marker; ALPHA is zero, the default value.
 */
namespace Evtavo.Public.Net.WebSock.Entity.Proto
{
    public enum ProtoVersion
    {
        ALPHA = 0,
        BETA = 1
    }
}
