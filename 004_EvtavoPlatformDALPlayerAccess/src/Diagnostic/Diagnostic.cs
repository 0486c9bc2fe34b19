/*
 * Plain data shapes for diagnostics. Config bundles a Performance setting and a RunningLog
 * setting, each a list of per-type output rules. BaseSingleItem, StorageUsageInfo,
 * PerformanceTestInfo and ReportItem hold measured values, each with a date string. OutputLocation
 * names a metric or log level by a short string and gives its destinations as a bit mask;
 * PerformanceConfigItem adds a sampling period. Apart from constructors that fill fields, nothing
 * here has behavior.
 */
using System.Collections.Generic;

namespace Evtavo.Platform.DAL.Player.Access.Diagnostic
{
    public class Config
    {
        /// <summary>
        /// Creating both parts means performance and runningLog start non-null, but their configs
        /// lists stay null until they are assigned.
        /// </summary>
        public Config()
        {
            performance = new Performance();
            runningLog = new RunningLog();
        }

        public Performance performance { get; set; }

        public RunningLog runningLog { get; set; }
    }

    public class RunningLog
    {
        public List<OutputLocation> configs { get; set; }
    }

    public class Performance
    {
        public List<PerformanceConfigItem> configs { get; set; }
    }

    public class BaseSingleItem
    {
        public float value;
        public int type;
        public string date;
    }

    public class StorageUsageInfo
    {
        public int free;
        public int used;
        public int totoal;
        public string date;
    }

    public class PerformanceTestInfo
    {
        public StorageUsageInfo storage;
        public BaseSingleItem cpuUsage;
        public BaseSingleItem cpuTemperature;
        public BaseSingleItem memoryUsage;
    }

    public class OutputLocation
    {
        /// <summary>
        /// These are powers of two, combined with OR. For example, 0x01 | 0x02 = 0x03 sends output
        /// to logcat and to file, and 0x07 sends it to all three; LMASK_TO_NONE (0) sets no bit.
        /// </summary>
        public const int LMASK_TO_NONE   = 0x00;
        public const int LMASK_TO_LOGCAT = 0x01;
        public const int LMASK_TO_FILE   = 0x02;
        public const int LMASK_TO_NET    = 0x04;

        public const string TYPE_LOG_I = "I";
        public const string TYPE_LOG_E = "E";
        public const string TYPE_LOG_W = "W";
        public const string TYPE_LOG_D = "D";

        // ReSharper disable once InconsistentNaming
        public const string TYPE_CPU_USAGE = "CPU_USAGE";
        public const string TYPE_CPU_TEMPERATURE = "CPU_TEMPERATURE";
        public const string TYPE_MOMORY_USAGE = "MEMORY_USAGE";

        public string type { get; set; }

        public int outputLocation { get; set; }

        public OutputLocation()
        {
        }

        public OutputLocation(string type, int location)
        {
            this.type = type;
            this.outputLocation = location;
        }
    }

    public class PerformanceConfigItem : OutputLocation
    {
        public long samplingPeriod;

        public PerformanceConfigItem()
        {
        }

        /// <summary>
        /// Sets the inherited type and outputLocation directly, with the same effect as the base
        /// two-argument constructor, then adds the sampling period.
        /// </summary>
        public PerformanceConfigItem(string type, int location, long samplingPeriod)
        {
            this.type = type;
            this.outputLocation = location;
            this.samplingPeriod = samplingPeriod;
        }
    }

    public class ReportItem
    {
        public float value { get; set; }

        public string date { get; set; }

        public string type { get; set; }

        public string msg { get; set; }

        public string tag { get; set; }

        public string level { get; set; }
    }
}
