/*
 * Telnet option codes; SGA is option 3 on the wire.
 */
namespace Evtavo.Public.Net.Telnet
{
    public enum Options
    {
        SGA = 3,
    }
}
