/*
 * Bit flags for curl_global_init; All and Default both equal 3, Ssl plus Win32.
 */
using System.Runtime.CompilerServices;
using static Evtavo.Public.Net.Ftp.CurlForDll;

namespace Evtavo.Public.Net.Ftp
{
    public enum CurlInitFlag
    {
        Nothing = 0,
        Ssl = 1 << 0,
        Win32 = 1 << 1,
        All = Ssl | Win32,
        Default = All,
    }
}
