using System.IO;

namespace Evtavo.Platform.Global
{
    /// <summary>
    /// Checks on the local machine before a file is written.
    /// </summary>
    public static class GlobalAction
    {
        /// <summary>
        /// Free bytes on the drive (or mount) that holds the given path, 0 when it is not there.
        /// </summary>
        public static long GetHardDiskSpace(string drive)
        {
            try
            {
                return new DriveInfo(drive).AvailableFreeSpace;
            }
            catch (System.Exception)
            {
                return 0;
            }
        }
    }
}
