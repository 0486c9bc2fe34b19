/*
 * A time window given as start and end strings, plus a list of cron expressions that starts empty.
 */
using System.Collections.Generic;

namespace Evtavo.Public.Net.WebSock.Entity
{
    public class Constraint
    {
        public string startTime;
        public string endTime;

        public List<string> cron = new List<string>();
    }
}
