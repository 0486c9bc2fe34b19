/*
 * Results an ioctl callback returns to libcurl; Ok is zero.
 */
using System.Runtime.CompilerServices;
using static Evtavo.Public.Net.Ftp.CurlForDll;

namespace Evtavo.Public.Net.Ftp
{
    public enum CurlIoError
    {
        Ok = 0,
        UnknownCommand,
        FailRestart,
        Last
    }
}
