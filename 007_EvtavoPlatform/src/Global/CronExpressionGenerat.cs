/*
 * Builds cron strings seconds first from a time of day plus day, month, weekday and year fields,
 * in the layout CronExpressionAnalysis reads back. The string overload checks ranges and falls
 * back to midnight every day. The TimeSpan overload writes six fields with no year.
 */
using System;
using System.Linq;

namespace Evtavo.Platform.Global
{
    public class CronExpressionGenerat
    {
        /// <summary>
        /// 生成Cron表达式
        /// </summary>
        /// <param name="time">时分秒</param>
        /// <param name="weekDays">周几</param>
        /// <param name="day">日期</param>
        /// <param name="month">月</param>
        public static string GeneratCronExpression(string time, string day = "*", string month = "*", string weekDays = "?", string year="*")
        {
            // "8:30:05" becomes "5 30 8 * * ? *", with leading zeros dropped by the int
            // conversion. A part count other than three, or a value out of range, gives the
            // fallback, while a part that is not a number throws from Convert.ToInt32.
            string[] t = time.Split(':');
            if (t.Count() == 3)
            {
                int iHour = Convert.ToInt32(t[0]);
                int iMinite = Convert.ToInt32(t[1]);
                int iSecond = Convert.ToInt32(t[2]);
                if (iHour < 24 && iMinite < 60 && iSecond < 60)
                    return iSecond.ToString() + " " + iMinite.ToString() + " " + iHour.ToString() + " " + day + " " + month + " " + weekDays+" "+year;
            }
            return "0 0 0 * * ? *";
        }

        /// <summary>
        /// 生成Cron表达式
        /// </summary>
        /// <param name="time">时分秒</param>
        /// <param name="weekDays">周几</param>
        /// <param name="day">日期</param>
        /// <param name="month">月</param>
        public static string GeneratCronExpression(TimeSpan time, string day = "*", string month = "*", string weekDays = "?")
        {
            // TimeSpan.Hours is only the hour component, so 1.02:00:00 gives hour 2. With no
            // seventh field, IsOnce reports false for the result.
            return time.Seconds.ToString() + " " + time.Minutes.ToString() + " " + time.Hours.ToString() + " " + day + " " + month + " " + weekDays;
        }
    }
}
