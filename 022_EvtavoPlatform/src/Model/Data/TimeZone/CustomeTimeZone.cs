/*
 * Describes one selectable time zone: an ID, two stored offset strings and localized names. Offset
 * and UTCOffset return the stored text unchanged unless IsDaylightTime reports daylight saving at
 * DataUtil.SelectTime. In that case they parse the text, add one hour and rebuild it. The check
 * runs on every read, so results follow the current TimeZoneID and selected time.
 */
using Evtavo.Platform.Global;
using System;

namespace Evtavo.Platform.Model.Data.TimeZone
{
    public class CustomeTimeZone
    {
        /// <summary>
        /// 当前程序时区标识
        /// </summary>
        public string TimeZoneID { get; set; }
        /// <summary>
        /// 格林威治 其本身不考虑
        /// </summary>
        private string offSet { get; set; }
        /// <summary>
        /// 格林威治
        /// </summary>
        public string Offset
        {
            get
            {
                //java TimeZone无difalut判断夏令时
                if (IsDaylightTime)
                {
                    string[] strList = offSet.Split(':');
                    // This expects text like "GMT+08:00": the first three characters are skipped
                    // and the signed hour is parsed, so "+08" gives 8. Text without a colon, or
                    // shorter than three characters, throws here.
                    int hour = int.Parse(strList[0].Substring(3));
                    int min = int.Parse(strList[1]);

                    // Adding an hour turns 8 into 9 and -5 into -4, which gives "GTM-04:00"; the
                    // minutes pass through unchanged.
                    hour = hour + 1;
                    // Zero counts as non-negative, so -1 plus one hour is written as "+00".
                    if (hour >= 0)
                    {
                        return $"GTM+{hour.ToString().PadLeft(2, '0')}:{min.ToString().PadLeft(2, '0')}";
                    }
                    else
                    {
                        return $"GTM-{Math.Abs(hour).ToString().PadLeft(2, '0')}:{min.ToString().PadLeft(2, '0')}";
                    }
                }
                else
                {
                    // Outside daylight saving, or when the lookup fails, the stored text is
                    // returned exactly as it was set.
                    return this.offSet;
                }
            }
            set
            {
                offSet = value;
            }
        }
        /// <summary>
        /// UT
        /// </summary>
        private string uctOffset { get; set; }
        /// <summary>
        /// UT
        /// </summary>
        public string UTCOffset
        {
            get
            {
                if (IsDaylightTime)
                {
                    // This applies the same parsing and one-hour shift as Offset to the stored UTC
                    // text and rebuilds it with the "UCT" prefix.
                    string[] strList = uctOffset.Split(':');
                    int hour = int.Parse(strList[0].Substring(3));
                    int min = int.Parse(strList[1]);

                    hour = hour + 1;
                    if (hour >= 0)
                    {
                        return $"UCT+{hour.ToString().PadLeft(2, '0')}:{min.ToString().PadLeft(2, '0')}";
                    }
                    else
                    {
                        return $"UCT-{Math.Abs(hour).ToString().PadLeft(2, '0')}:{min.ToString().PadLeft(2, '0')}";
                    }
                }
                else
                {
                    return this.uctOffset;
                }
            }
            set
            {
                uctOffset = value;
            }
        }

        private bool IsDaylightTime
        {
            get
            {
                try
                {
                    // The date is built from DataUtil.SelectTime, not the clock; this Java Date
                    // constructor takes years counted from 1900 and zero-based months, hence the
                    // two subtractions.
                    java.util.Date now = new java.util.Date(DataUtil.SelectTime.Year - 1900, DataUtil.SelectTime.Month - 1, DataUtil.SelectTime.Day, DataUtil.SelectTime.Hour, DataUtil.SelectTime.Minute, DataUtil.SelectTime.Second);
                    java.util.TimeZone tz = java.util.TimeZone.getTimeZone(TimeZoneID);
                    // useDaylightTime rules out zones with no daylight rules, and inDaylightTime
                    // checks whether the selected moment falls inside the daylight period.
                    return tz.useDaylightTime() && tz.inDaylightTime(now);
                }
                catch (Exception)
                {
                    // Any failure here counts as no daylight saving, so both getters fall back to
                    // the stored strings.
                    return false;
                }

            }
        }

        /// <summary>
        /// 支持夏令时（是否需要修改时间）
        /// </summary>
        public bool SupportDaylightTime { get; set; }
        /// <summary>
        /// 中文
        /// </summary>
        public string ChineseName { get; set; }
        /// <summary>
        /// 日文
        /// </summary>
        public string JPName { get; set; }
        /// <summary>
        /// 英语
        /// </summary>
        public string ESName { get; set; }
        /// <summary>
        /// 法文
        /// </summary>
        public string FRName { get; set; }
        /// <summary>
        /// 韩文
        /// </summary>
        public string KRName { get; set; }
    }
}
