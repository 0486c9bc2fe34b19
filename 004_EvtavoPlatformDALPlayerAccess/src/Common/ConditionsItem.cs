/*
 * Holds a start and an end time string plus a list of cron strings, as a plain data carrier.
 */
using System.Collections.Generic;

namespace Evtavo.Platform.DAL.Player.Access.Common
{
    public class ConditionsItem
    {
        public string start { get; set; }
        public List<string> cron { get; set; }
        /// <summary>
        /// "2019-5-21 22:19:00"
        /// </summary>
        public string end { get; set; }
    }
}
