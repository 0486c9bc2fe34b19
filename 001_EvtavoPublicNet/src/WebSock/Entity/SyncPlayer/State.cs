/*
 * Internal class that declares no members and has no behavior.
 */
namespace Evtavo.Public.Net.WebSock.Entity.SyncPlayer
{
    class State
    {
    }
}
