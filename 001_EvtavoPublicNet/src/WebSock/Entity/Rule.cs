/*
 * How a limit is counted, by duration or by number of times.
 */
namespace Evtavo.Public.Net.WebSock.Entity
{
    internal enum Rule
    {
        DURATION = 0,
        TIMES = 1,
    }
}
