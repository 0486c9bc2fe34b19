using System.Diagnostics;

namespace Evtavo.Platform.Global
{
    /// <summary>
    /// Runs the port listing that UC_PowerControlMain.PortIsUse reads ("netstat -ano": protocol,
    /// local address, foreign address, [state,] pid per line).
    /// </summary>
    public static partial class Helper
    {
        public static Process RunCommand()
        {
            return Process.Start(new ProcessStartInfo("netstat", "-ano")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                CreateNoWindow = true
            });
        }
    }
}
