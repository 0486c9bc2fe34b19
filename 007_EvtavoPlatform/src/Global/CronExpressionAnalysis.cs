/*
 * Reads cron strings written seconds first: field 0 seconds, 1 minutes, 2 hours, 3 day of month, 4
 * month, 5 day of week, and an optional 6 year. Each public method first calls IsCronValid, which
 * gives null for a null string, a string without a space, or fewer than six fields. The method
 * then tests fields or fills a fresh bool array for the caller. Arrays are zero-based: weekdays[0]
 * is week number 1 (SUN in WeekConvertInt), monthdays[0] is day 1, and yeardays[0] is month 1.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Evtavo.Platform.Global
{
    public class CronExpressionAnalysis
    {
        /// <summary>
        /// 时间解析--时:分:秒
        /// </summary>
        public static string GetTimeString(string cron)
        {
            // The list's starting value is irrelevant, since IsCronValid replaces it.
            List<string> cronlist = new List<string>();
            IsCronValid(cron, ref cronlist);
            if (cronlist != null)
            {
                // Each of seconds, minutes and hours is padded to two digits and the result is
                // printed hours first, so "5 30 8 * * ?" gives "08:30:05". A non-numeric field
                // such as "*" or "0/5" makes Convert.ToInt32 throw.
                if (cronlist[0] == "0")
                    cronlist[0] = "00";
                else
                {
                    if (Convert.ToInt32(cronlist[0]) < 10)
                        cronlist[0] = "0" + cronlist[0];
                }
                if (cronlist[1] == "0")
                    cronlist[1] = "00";
                else
                {
                    if (Convert.ToInt32(cronlist[1]) < 10)
                        cronlist[1] = "0" + cronlist[1];
                }
                if (cronlist[2] == "0")
                    cronlist[2] = "00";
                else
                {
                    if (Convert.ToInt32(cronlist[2]) < 10)
                        cronlist[2] = "0" + cronlist[2];
                }
                return cronlist[2] + ":" + cronlist[1] + ":" + cronlist[0];
            }
            // An empty string means the cron was rejected by IsCronValid.
            return "";
        }

        public static bool IsOnce(string cron)
        {
            List<string> cronlist = new List<string>();
            IsCronValid(cron, ref cronlist);
            // A seventh field other than "*" names a fixed year and is read as a one-time run; a
            // six-field cron is never once.
            if (cronlist != null
                && cronlist.Count == 7
                && cronlist[6] != "*")
                return true;
            return false;
        }

        public static bool IsEveryDay(string cron)
        {
            List<string> cronlist = new List<string>();
            IsCronValid(cron, ref cronlist);
            // Day of month and month both "*" count as every day, whatever the day-of-week field
            // holds.
            if (cronlist != null
                && cronlist[3] == "*"
                && cronlist[4] == "*")
                return true;
            return false;
        }

        public static bool IsWeekCheck(string cron, ref bool[] weekdays)
        {
            // A fresh array is assigned first, so the caller's previous contents never survive,
            // even when the method returns false.
            weekdays = new bool[7];
            List<string> cronlist = new List<string>();
            IsCronValid(cron, ref cronlist);
            //指定星期执行
            if (cronlist != null
                && cronlist[5] != "?")
            {
                //每天
                if (cronlist[5] == "*")
                {
                    // After this loop the list ["*"] still reaches GetSelectDayOfWeek, whose
                    // fallback maps "*" to 1 and sets index 0, which is already true.
                    for (int i = 0; i < 7; i++)
                        weekdays[i] = true;
                }
                //星期几到星期几
                if (cronlist[5].Contains("-"))
                {
                    // For "2-6" this sets indices 1 to 5. The same text then goes through
                    // GetSelectDayOfWeek, where Convert fails and the fallback skips entries that
                    // contain "-".
                    SetWeekRange(cronlist[5], weekdays);
                }
                //星期1、2、3
                GetSelectDayOfWeek(cronlist[5].Split(','), weekdays);
                // True for any day-of-week field other than "?", even if no flag ended up set.
                return true;
            }
            return false;
        }

        public static bool IsMonthCheck(string cron, ref bool[] monthdays)
        {
            monthdays = new bool[31];
            List<string> cronlist = new List<string>();
            IsCronValid(cron, ref cronlist);
            if (cronlist != null
                && cronlist[3] != "*"
                && cronlist[3] != "?"
                && cronlist[4] == "*")
            {
                // Only when day of month is a value list and month is "*". GetSelectValue stops
                // quietly at the first bad entry: "1,15,L" sets days 1 and 15, and a range such as
                // "1-5" sets nothing.
                GetSelectValue(cronlist[3].Split(','), monthdays);
                return true;
            }
            return false;
        }

        public static bool IsYearCheck(string cron, ref bool[] yeardays)
        {
            yeardays = new bool[12];
            List<string> cronlist = new List<string>();
            IsCronValid(cron, ref cronlist);
            // True for every accepted cron. Months are filled only when day is "*" and month is
            // not, so "*" in both returns true with all twelve flags false.
            if (cronlist != null)
            {
                if (cronlist[3] == "*"
                    && cronlist[4] != "*")
                {
                    GetSelectValue(cronlist[4].Split(','), yeardays);
                }
                return true;
            }
            return false;
        }

        private static void IsCronValid(string cron, ref List<string> cronlist)
        {
            // Fields must be separated by single spaces, because a double space yields an empty
            // field and shifts the rest. Six or more fields keep indices 0 to 5 in range for
            // callers, while index 6 is checked only by IsOnce.
            if (cron == null || !cron.Contains(" "))
            {
                cronlist = null;
                return;
            }
            cronlist = cron.Split(' ').ToList();
            if (cronlist == null || cronlist.Count < 6)
                cronlist = null;
        }

        /// <summary>
        /// The first pass assumes numbers. At the first non-numeric entry the catch redoes the
        /// whole list by name: "MON,WED" fails on "MON", then WeekConvertInt gives 2 and 4, setting
        /// indices 1 and 3.
        /// </summary>
        private static void GetSelectDayOfWeek(string[] tempWeekday, bool[] weekdays)
        {
            int count = tempWeekday.Count();
            try
            {
                for (int i = 0; i < count; i++)
                    weekdays[Convert.ToInt32(tempWeekday[i]) - 1] = true;
            }
            catch (Exception)
            {
                // A range, read by IsWeekCheck itself, is skipped.
                for (int i = 0; i < count; i++)
                    if (!tempWeekday[i].Contains("-"))
                        weekdays[WeekConvertInt(tempWeekday[i]) - 1] = true;
            }
        }

        /// <summary>
        /// Values are 1-based and the exception ends the loop silently, keeping flags already set.
        /// Values beyond the array length throw out of range and are likewise dropped, along with
        /// every entry after them.
        /// </summary>
        private static void GetSelectValue(string[] valueList, bool[] monthdays)
        {
            int count = valueList.Count();
            try
            {
                for (int i = 0; i < count; i++)
                    monthdays[Convert.ToInt32(valueList[i]) - 1] = true;
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Maps a day name to its 1-based week number. Unknown names fall back to 1 (SUN).
        /// </summary>
        /// <summary>
        /// Only single-digit ranges such as "2-6" are read, from character positions 0 and 2; day
        /// names such as "MON-FRI" are read by name.
        /// </summary>
        private static void SetWeekRange(string week, bool[] weekdays)
        {
            string[] range = week.Split('-');
            // Only week[0] decides between digits and names, and characters after position 2 are
            // never read. "FRI-MON" gives start 6 and end 2, so the loop sets nothing.
            int start = Char.IsDigit(week[0]) ? Int32.Parse(week[0].ToString()) : WeekConvertInt(range[0]);
            int end = Char.IsDigit(week[0]) ? Int32.Parse(week[2].ToString()) : WeekConvertInt(range[1]);
            for (int i = start - 1; i < end; i++)
                weekdays[i] = true;
        }

        private static int WeekConvertInt(string str)
        {
            if (str == "SUN")
                return 1;
            else if (str == "MON")
                return 2;
            else if (str == "TUE")
                return 3;
            else if (str == "WED")
                return 4;
            else if (str == "THU")
                return 5;
            else if (str == "FRI")
                return 6;
            else if (str == "SAT")
                return 7;
            return 1;
        }


        /// <summary>
        /// 获取周几的数组
        /// </summary>
        public static void GetWeekDays(string cron, ref bool[] weekdays)
        {
            // Unlike IsWeekCheck, here "?" selects all seven days.
            weekdays = new bool[7];
            List<string> cronlist = new List<string>();
            IsCronValid(cron, ref cronlist);
            if (cronlist == null)
                return;

            if (cronlist[5] == "*")
            {
                for (int i = 0; i < weekdays.Length; ++i)
                    weekdays[i] = true;
                return;
            }
            if (cronlist[5] == "?")
            {
                for (int i = 0; i < weekdays.Length; ++i)
                    weekdays[i] = true;
                return;
            }
            // A range returns right away, so in "1-3,6" only the range is applied.
            if (cronlist[5].Contains("-"))
            {
                SetWeekRange(cronlist[5], weekdays);
                return;
            }
            weekDaysSort(cronlist[5].Split(','), ref weekdays);
        }

        /// <summary>
        /// 分割周几
        /// </summary>
        private static void weekDaysSort(string[] tempWeekday, ref bool[] weekdays)
        {
            // Same two-pass parse as GetSelectDayOfWeek, but the fallback does not skip ranges. It
            // never sees one, because GetWeekDays handles any "-" before calling here.
            int count = tempWeekday.Count();
            try
            {
                for (int i = 0; i < count; ++i)
                    weekdays[Convert.ToInt32(tempWeekday[i]) - 1] = true;
            }
            catch (Exception)
            {
                for (int i = 0; i < count; i++)
                    weekdays[WeekConvertInt(tempWeekday[i]) - 1] = true;
            }
        }

    }
}
