using System;

namespace Evtavo.Platform.Global
{
    /// <summary>
    /// Time rules of the schedule dialogs.
    /// </summary>
    public static partial class Helper
    {
        /// <summary>
        /// True when the two time ranges share a moment (ends included): 08:00-09:59:59 and 09:00-10:00 repeat,
        /// 08:00-08:59:59 and 09:00-09:59:59 do not.
        /// </summary>
        public static bool CheckTimeRepeat(TimeSpan start1, TimeSpan end1, TimeSpan start2, TimeSpan end2)
        {
            return start1 <= end2 && start2 <= end1;
        }
    }
}
