using System.Collections.Generic;
using Evtavo.Platform.Global;

namespace Evtavo.ViPlex.Express.AdvancedProgram.Utilities
{
    /// <summary>
    /// Reads the parts of a play rule's cron that the schedule dialogs show.
    /// </summary>
    internal static class CronHelper
    {
        /// <summary>
        /// The weekday numbers (1 Sunday .. 7 Saturday) of a cron such as "0 0 0 ? * 2,4"; null for no cron.
        /// </summary>
        internal static IEnumerable<string> InitCornWeekList(string cron)
        {
            return CronManager.GetWeek(cron);
        }
    }
}
