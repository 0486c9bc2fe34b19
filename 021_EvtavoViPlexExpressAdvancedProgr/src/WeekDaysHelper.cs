using System;
using System.Collections.Generic;
using System.Linq;
using Evtavo.Platform.Global;
using Evtavo.Platform.Helper;
using Evtavo.Platform.Model.Data;

namespace Evtavo.ViPlex.Express.AdvancedProgram
{
    /// <summary>
    /// The days of the week calendar (Sunday first) and the play times of a combined program that fall on them.
    /// </summary>
    public static class WeekDaysHelper
    {
        /// <summary>
        /// The seven dates, Sunday to Saturday, of the week that holds the given day.
        /// </summary>
        public static List<DateTime> GetCurrentWeekDaysFromSundayToSaturday(DateTime day)
        {
            DateTime sunday = day.Date.AddDays(-(int)day.DayOfWeek);
            return Enumerable.Range(0, 7).Select(i => sunday.AddDays(i)).ToList();
        }

        /// <summary>
        /// Each play time (constraint) of the schedules with the index (0 Sunday .. 6 Saturday) of every day of the
        /// week it plays on: the day lies within its effective dates and its cron names that weekday (1 Sunday .. 7).
        /// </summary>
        public static List<(ScheduleConstraintData, int)> GetWeekScheduleConstraintDatas(IEnumerable<ScheduleData> schedules, List<DateTime> weekDays)
        {
            var result = new List<(ScheduleConstraintData, int)>();
            foreach (ScheduleConstraintData constraint in schedules.Where(x => x.Constraints != null).SelectMany(x => x.Constraints))
            {
                DateTime start = DateTimeHelper.GetTimeFromString(constraint.startTime).Date;
                DateTime end = DateTimeHelper.GetTimeFromString(constraint.endTime).Date;
                string[] week = CronManager.GetWeek(constraint.cron.FirstOrDefault());
                for (int i = 0; i < weekDays.Count; i++)
                {
                    if (weekDays[i] >= start && weekDays[i] <= end && (week == null || week.Contains((i + 1).ToString())))
                    {
                        result.Add((constraint, i));
                    }
                }
            }
            return result;
        }
    }
}
