/*
 * Describes a repeating schedule. CronSchedule lists the years, months, days of month and days of
 * week it applies to, uses CronItemBean for hours, minutes and seconds, and names its kind of rule
 * in cronRule using the CronRule values.
 */
using System.Collections.Generic;

namespace Evtavo.Public.Net.WebSock.Entity.Media
{
    class CronSchedule
    {
        public List<int> years;
        public List<int> dayOfMonths;
        public List<int> months;
        public List<int> dayOfWeeks;
        public CronItemBean hours;
        public CronItemBean minutes;
        public CronItemBean seconds;
        public long duration;

        /// <summary>
        /// Starts as CronRule.NULL, which is 0. The CronRule values are static fields rather than
        /// constants, so they cannot be used as case labels in a switch.
        /// </summary>
        public int cronRule = Evtavo.Public.Net.WebSock.Entity.Media.CronRule.NULL;

        /// <summary>
        /// The four lists start empty, but hours, minutes and seconds stay null until assigned.
        /// </summary>
        public CronSchedule()
        {
            years = new List<int>();
            dayOfMonths = new List<int>();
            months = new List<int>();
            dayOfWeeks = new List<int>();
        }
    }

    public class CronRule
    {
        public static int NULL = 0;

        public static int BY_YEAR = 1;

        public static int BY_MONTH = 2;

        public static int BY_WEEK = 3;

        public static int BY_ONCE = 4;
    }


    public class CronItemBean
    {
        /// <summary>
        /// -1 marks start and end as unset. The values constructor sets both to -1, while the range
        /// constructors leave values null, so a null check on values tells which form an item
        /// holds.
        /// </summary>
        private int start = -1;

        private int end = -1;

        private int interval;

        private int[] values = null;

        public int getStart()
        {
            return start;
        }

        public void setStart(int start)
        {
            this.start = start;
        }

        public int getEnd()
        {
            return end;
        }

        public void setEnd(int end)
        {
            this.end = end;
        }

        public int[] getValues()
        {
            return values;
        }

        public void setValues(int[] values)
        {
            this.values = values;
        }

        public int getInterval()
        {
            return interval;
        }

        public void setInterval(int interval)
        {
            this.interval = interval;
        }

        public CronItemBean(int start, int end)
        {
            this.start = start;
            this.end = end;
            this.values = null;
        }

        public CronItemBean(int start, int end, int interval)
        {
            this.start = start;
            this.end = end;
            this.interval = interval;
            this.values = null;
        }

        public CronItemBean(int[] values)
        {
            this.start = -1;
            this.end = -1;
            this.values = values;
        }
    }
}
