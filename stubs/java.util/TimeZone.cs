// Replacement for java.util (not served): a working Date and TimeZone over .NET's DateTime and TimeZoneInfo, only what 018/022's CustomeTimeZone calls.
using System;

namespace java.util
{
    /// <summary>
    /// An instant. The constructor reads its fields as local time, the year counted from 1900 and
    /// the month from 0; fields out of range roll over into the next unit.
    /// </summary>
    public class Date
    {
        internal readonly DateTime Utc;

        public Date(int year, int month, int date, int hrs, int min, int sec)
        {
            Utc = new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Local).AddYears(year).AddMonths(month)
                .AddDays(date - 1).AddHours(hrs).AddMinutes(min).AddSeconds(sec).ToUniversalTime();
        }
    }

    /// <summary>
    /// A time zone named by its tz ID (for example "America/New_York").
    /// </summary>
    public class TimeZone
    {
        private readonly TimeZoneInfo zone;

        private TimeZone(TimeZoneInfo zone)
        {
            this.zone = zone;
        }

        /// <summary>
        /// An ID the system does not know gives GMT, which never uses daylight time.
        /// </summary>
        public static TimeZone getTimeZone(string ID)
        {
            try
            {
                return new TimeZone(TimeZoneInfo.FindSystemTimeZoneById(ID));
            }
            catch (Exception)
            {
                return new TimeZone(TimeZoneInfo.Utc);
            }
        }

        public bool useDaylightTime()
        {
            return zone.SupportsDaylightSavingTime;
        }

        public bool inDaylightTime(Date date)
        {
            return zone.IsDaylightSavingTime(date.Utc);
        }
    }
}
