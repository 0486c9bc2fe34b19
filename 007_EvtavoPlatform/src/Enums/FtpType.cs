/*
 * Byte FTP kinds starting at 1; FluentFTP is 2 and 0 names none.
 */
namespace Evtavo.Platform.Enums
{
    public enum FtpType : byte
    {
        DotNet = 1,
        FluentFTP
    }
}
