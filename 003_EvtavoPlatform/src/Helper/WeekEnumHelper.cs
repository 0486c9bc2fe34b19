using System.Collections.Generic;
using System.Linq;
using Evtavo.Platform.Enums;

namespace Evtavo.Platform.Helper
{
    /// <summary>
    /// Weekdays of an all-day cron "0 0 0 ? * 1,2,...,7" (1 = Sunday ... 7 = Saturday) as WeekEnum
    /// flags (Sunday = 1 ... Saturday = 64), and back.
    /// </summary>
    public static class WeekEnumHelper
    {
        private const string ALL_DAY_CRON = "0 0 0 ? * ";

        public static WeekEnum GetWeekByAllDayCorn(string cron)
        {
            string days = cron.Trim().Split(' ').Last();
            if (days == "*" || days == "?")
            {
                return WeekEnum.EveryDay;
            }
            int week = 0;
            foreach (string day in days.Split(','))
            {
                int number;
                if (int.TryParse(day, out number) && number >= 1 && number <= 7)
                {
                    week |= 1 << (number - 1);
                }
            }
            return (WeekEnum)week;
        }

        public static string GetAllDayWeekCorn(WeekEnum week)
        {
            var days = new List<string>();
            for (int number = 1; number <= 7; number++)
            {
                if (((int)week & (1 << (number - 1))) != 0)
                {
                    days.Add(number.ToString());
                }
            }
            return ALL_DAY_CRON + string.Join(",", days);
        }
    }
}
