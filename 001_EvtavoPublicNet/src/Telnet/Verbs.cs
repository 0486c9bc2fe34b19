/*
 * Telnet command bytes; each IAC-prefixed sequence uses these values 251 to 255.
 */
namespace Evtavo.Public.Net.Telnet
{
    public enum Verbs
    {
        WILL = 251,
        WONT = 252,
        DO = 253,
        DONT = 254,
        IAC = 255
    }
}
