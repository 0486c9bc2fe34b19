/*
 * Formats a byte count as short text by repeatedly dividing by 1024 with integer division, then
 * choosing B, KB, MB or GB from the first quotient below 1024. Negative counts show "0B". The MB
 * and GB forms take the decimal separator from the current culture rather than the culture
 * argument. ConvertBack always returns 0.
 */
using System;
using System.Windows.Data;

namespace Evtavo.Platform.Converters
{
	/// <summary> byte格式化字符串 </summary>
    public class ByteToShowConverter : IValueConverter
    {
        /// <summary>值转字符串</summary>
        /// <param name="value">byte值</param>
        /// <param name="targetType">类型</param>
        /// <param name="parameter">参数</param>
        /// <param name="culture">文化区域</param>
        /// <returns>返回转换格式化的值</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            long chars = System.Convert.ToInt64(value);
            if (chars < 0)
            {
                return "0B";
            }

            if (chars < 1024)
            {
                return string.Format("{0}B", chars);
            }

            // Integer division truncates, so 1536 bytes becomes 1 and shows as "1KB".
            chars = chars / 1024;
            if (chars < 1024)
            {
                return string.Format("{0}KB", chars);
            }

            chars = chars / 1024;
            if (chars < 1024)
            {
                // Here chars already holds whole megabytes. For example, 5,000,000 bytes gives
                // 4882 KB, then 4 MB, then 400, and shows as "4.0 MB" under a "." separator.
                chars = chars * 100;
                return string.Format("{0}{1}{2} MB", chars / 100, System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator, chars % 100);
            }
            else
            {
                // Here chars holds whole megabytes, and ×100/1024 turns it into hundredths of a
                // gigabyte. For example, 1536 MB gives 150, which shows as "1.50 GB". The {2:00}
                // format pads the fraction, so 1029 MB gives 100 and shows as "1.00 GB".
                chars = (chars * 100) / 1024;
                return string.Format("{0}{1}{2:00} GB", chars / 100, System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator, chars % 100);
            }
        }

        /// <summary>转换
        /// <remarks>此功能不能支持</remarks>
        /// </summary>
        /// <param name="value">值</param>
        /// <param name="targetType">目标类型</param>
        /// <param name="parameter">参数</param>
        /// <param name="culture">区域文化.可以为null</param>
        /// <returns>结果</returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return 0;
        }
    }
}
