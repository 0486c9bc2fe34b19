/*
 * Shows a count of seconds as TimeSpan text and parses that text back to total seconds for two-way
 * bindings. A null value shows as zero, and unparsable text converts back to null.
 */
using System;
using System.Windows.Data;

namespace Evtavo.Platform.Converters
{
	/// <summary> 时长格式转换 </summary>
    public class DurationToHMSConverter : IValueConverter
    {
        /// <summary>值转换</summary>
        /// <param name="value">值</param>
        /// <param name="targetType">目标类型</param>
        /// <param name="parameter">参数</param>
        /// <param name="culture">区域文化</param>
        /// <returns>返回转换后的对象</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            int seconds = 0;
            if (value != null)
            {
                // The text must be an integer that fits Int32, otherwise this throws. For example,
                // 90 gives "00:01:30", and 90000 gives "1.01:00:00" because TimeSpan.ToString puts
                // whole days before the hours.
                seconds = System.Convert.ToInt32(value.ToString());
            }

            TimeSpan ts = new TimeSpan(0, 0, seconds);
            return ts.ToString();
        }

        /// <summary>转换相反的动作</summary>
        /// <param name="value">值</param>
        /// <param name="targetType">类型</param>
        /// <param name="parameter">参数</param>
        /// <param name="culture">区域文化</param>
        /// <returns>转换后Object类型的返回值</returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string tsString = value.ToString();
            TimeSpan ts = default(TimeSpan);
            if (TimeSpan.TryParse(tsString, out ts))
            {
                // TotalSeconds is a double, so "00:01:30" converts back to 90.0. TryParse uses the
                // current culture.
                return ts.TotalSeconds;
            }
            else
            {
                return null;
            }
        }
    }
}
