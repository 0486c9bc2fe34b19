namespace Evtavo.Public.Util
{
	/**
* 时间操作类
*/
    public class IDate
    {

        /**
         * 年份
         */
        public int Year;

        /**
         * 月份
         */
        public int Month;

        /**
         * 天数
         */
        public int Day;

        /**
         * 默认构造函数
         */
        public IDate() : this(0, 0, 0)
        {

        }

        /**
         * 根据年月日信息构造对象
         * @param year	年份
         * @param month	月份
         * @param day	天数
         */
        public IDate(int year, int month, int day)
        {
            // Values are stored unchecked, so month 13 or day 0 are kept as given.
            Year = year;
            Month = month;
            Day = day;
        }

        /**
         * 对象格式化字符串
         */
        public string toString()
        {
            // No zero padding, so 2024, 3, 5 gives "2024-3-5".
            return Year.ToString() + "-" + Month.ToString() + "-" + Day.ToString();
        }
    }

    /**
         * 时间操作类
         */
    public class ITime
    {

        /**
         * 小时
         */
        public int Hour;

        /**
         * 分钟
         */
        public int Minute;

        /**
         * 秒数
         */
        public int Second;

        /**
         * 毫秒
         */
        public int Millisecond;

        /**
         * 根据时间构造对象
         * @param hour	小时
         * @param minute	分钟
         * @param second	秒数
         * @param millisecond	毫秒
        */
        public ITime(int hour, int minute, int second, int millisecond)
        {
            this.Hour = hour;
            this.Minute = minute;
            this.Second = second;
            this.Millisecond = millisecond;
        }

        /**
         * 根据时间构造对象，不指定毫秒值
         * @param hour	小时
         * @param minute	分钟
         * @param second	秒数
         */
        public ITime(int hour, int minute, int second) : this(hour, minute, second, 0)
        {
        }

        /**
         * 默认构造函数
        */
        public ITime()
        {
        }

        /**
         * 根据毫秒数计算出相应的时间值
         * @param milisc	毫秒数
         * @return	对象值
         */
        public static ITime fromMilliseconds(long milisc)
        {
            ITime t = new ITime();
            // Hours are not wrapped at 24. For example, 90061001 ms gives 25 h 1 min 1 s 1 ms. The
            // cast to int overflows for counts above about 24.8 days.
            t.Millisecond = (int)(milisc % 1000);
            int tseconds = (int)(milisc / 1000);
            t.Hour = tseconds / 3600;
            tseconds = tseconds % 3600;
            t.Minute = tseconds / 60;
            t.Second = tseconds % 60;
            return t;
        }

        /**
         * 将时间值转换为毫秒总数
         * @param 	time	要转换的时间值
         * @return	转换后的值
         */
        public static long toMilliseconds(ITime time)
        {
            // Widening to long before multiplying avoids int overflow once Hour goes past 596.
            return (long)time.Hour * 3600 * 1000 + (long)time.Minute * 60 * 1000 + (long)time.Second * 1000 + time.Millisecond;
        }
    }

    /**
     * 时间类
     */
    public class IDateTime
    {
        /**
         * 默认构造函数
         */
        public IDateTime() : this(0, 0, 0, 0, 0, 0, 0)
        {
        }
        /**
         * 时间类
         */
        public readonly ITime time = new ITime();

        /**
         * 日期类
         */
        public readonly IDate date = new IDate();

        /**
         * 根据年月日
         * @param	year		年份
         * @param	month		月份
         * @param	day			天数
         * @param	hour		小时
         * @param	minute		分钟
         * @param	second		秒数
         * @param	millisecond	毫秒值
        */
        public IDateTime(int year, int month, int day, int hour, int minute, int second, int millisecond)
        {
            // The date and time fields are fixed instances that are filled in here, not replaced.
            date.Year = year;
            date.Month = month;
            date.Day = day;
            time.Hour = hour;
            time.Minute = minute;
            time.Second = second;
            time.Millisecond = millisecond;
        }

        /**
         * 根据年月日
         * @param	year		年份
         * @param	month		月份
         * @param	day			天数
         * @param	hour		小时
         * @param	minute		分钟
         * @param	second		秒数
        */
        public IDateTime(int year, int month, int day, int hour, int minute, int second) : this(year, month, day, hour, minute, second, 0)
        {
        }
    }
}
