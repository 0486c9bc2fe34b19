namespace Evtavo.Platform.LogFile
{
    /// <summary>The log a NvLogHelper message goes to; the name becomes the logger "Nv.&lt;name&gt;".</summary>
    public enum LogModuleType
    {
        running_log,
        PreviewLog
    }
}
