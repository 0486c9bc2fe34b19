/*
 * Commands libcurl passes to the ioctl callback; RestartRead is 1.
 */
using System.Runtime.CompilerServices;

namespace Evtavo.Public.Net.Ftp
{
    public enum CurlIoCommand
    {
        Nop = 0,
        RestartRead,
        Last
    }
}
