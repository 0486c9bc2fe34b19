using System;
using Evtavo.Platform.Global;
using System.Timers;

namespace Evtavo.Platform.BLL.Screen.ScreenCtrl.TimeManage
{
    /// <summary>
    /// Converts between DateTime and Unix-epoch timestamps in milliseconds.
    /// </summary>
    public class TimeStampTool
    {
        /// <summary>
        /// 10位int型转DateTime类型（timestamp字符串）
        /// </summary>
        public static DateTime ConvertIntDateTime(string stamp)
        {
            //注意：10位int型转Datetime类型,表示到秒；增加3位int型,可表示到毫秒  
            //去掉最后三位毫秒  
            stamp = stamp.Substring(0, stamp.Length - 3);
            // Example: "1700000000123" becomes "1700000000", which is seconds since 1970. Strings
            // shorter than 3 characters throw. The result is not shifted to local time.
            double seconds = CustomConvert.ToDouble(stamp);
            DateTime dtStart = new System.DateTime(1970, 1, 1);
            return dtStart.AddSeconds(seconds);
        }
        /// <summary>
        /// DateTime类型转10位+3位int型（timestamp）
        /// </summary>
        public static long ConvertDateTimeInt(DateTime time)
        {
            // The time is converted to UTC before the epoch is subtracted;
            // ConvertIntDateTime does not shift the result back to local time.
            DateTime dtStart = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            return Convert.ToInt64((time.ToUniversalTime() - dtStart).TotalSeconds * 1000);
        }

    }
}
