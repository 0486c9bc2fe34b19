/*
 * Reads fields of a space-separated cron expression by their position: field 0 holds seconds, 1
 * minutes, 2 hours and 5 the day-of-week list. Each method returns null or 0 when the expression
 * is null, contains no space or has fewer than six fields.
 */
using System.Collections.Generic;
using System.Linq;

namespace Evtavo.Platform.Global
{
    /// <summary>
    /// cron表达式管理类
    /// </summary>
    public static class CronManager
    {
        /// <summary>
        /// 时间类型
        /// </summary>
        public enum TimeType
        {
            /// <summary>
            /// 秒
            /// </summary>
            Second,
            /// <summary>
            /// 分
            /// </summary>
            Minute,
            /// <summary>
            /// 时
            /// </summary>
            Hour
        }

        /// <summary>
        /// 获取cron表达式中的时间
        /// </summary>
        /// <param name="cron">cron表达式</param>
        /// <returns></returns>
        public static string GetDateTime(string cron)
        {
            if (cron == null || !cron.Contains(" ")) return null;
            var cronList = cron.Split(' ').ToList();
            if (cronList == null || cronList.Count < 6) return null;
            // Joins hours, minutes and seconds and pads any one-character field, e.g. "0 30 8 * *
            // 1,3" gives 08:30:00.
            return ConvertoTwo(cronList[2]) + ":" + ConvertoTwo(cronList[1]) + ":" + ConvertoTwo(cronList[0]);
        }

        /// <summary>
        /// 获取cron表达式中的时间分、秒、时
        /// </summary>
        /// <param name="cron">cron表达式</param>
        /// <param name="timeType">类型</param>
        /// <returns></returns>
        public static int GetTime(string cron, TimeType timeType)
        {
            if (cron == null || !cron.Contains(" ")) return 0;
            List<string> cronList = cron.Split(' ').ToList();
            if (cronList == null || cronList.Count < 6) return 0;
            var date = 0;
            // The TimeType values 0, 1 and 2 serve directly as field indexes, so the enum order
            // must match the cron field order. A non-numeric field such as * gives -1, which is
            // distinct from the 0 returned for a malformed expression.
            if (!int.TryParse(cronList[(int)timeType], out date))
            {
                date = -1;
            }
            return date;
        }

        /// <summary>
        ///     获取cron表达式中的周几
        /// </summary>
        /// <param name="cron"></param>
        /// <returns></returns>
        public static string[] GetWeek(string cron)
        {
            if (cron == null || !cron.Contains(" ")) return null;
            var cronList = cron.Split(' ').ToList();
            if (cronList == null || cronList.Count < 6) return null;
            // Splits the day-of-week field on commas, e.g. 1,3,5 gives three strings.
            return cronList[5].Split(',');
        }

        private static string ConvertoTwo(string str)
        {
            return str.Length == 1 ? str.PadLeft(2, '0') : str;
        }
    }
}
