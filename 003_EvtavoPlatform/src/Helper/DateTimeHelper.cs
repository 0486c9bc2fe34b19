using System;

namespace Evtavo.Platform.Helper
{
    /// <summary>
    /// Times of play rules (constraints) as the terminal reads them: "yyyy-MM-ddTHH:mm:ssZ+08:00",
    /// the form the rest of the program writes; a whole day ends at "T24:00:00".
    /// </summary>
    public static class DateTimeHelper
    {
        private const string ZONE = "Z+08:00";

        public static string GetDateTime(DateTime time)
        {
            return time.ToString("yyyy-MM-dd'T'HH:mm:ss") + ZONE;
        }

        public static string GetDateTime(string date, string time)
        {
            return date + "T" + time + ZONE;
        }

        public static string GetDate24Time(DateTime date)
        {
            return date.ToString("yyyy-MM-dd") + "T24:00:00" + ZONE;
        }

        public static DateTime GetTimeFromString(string time)
        {
            return DateTime.Parse(time.Split('Z')[0].Replace('T', ' '));
        }
    }
}
