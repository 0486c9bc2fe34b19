/*
 * Shows a double as its string form and parses edited text back to a double. Each direction
 * catches any exception and falls back to "0" or 0, so a two-way binding gets no exception from
 * this converter.
 */
using System;
using System.Windows.Data;

namespace Evtavo.Platform.Converters
{
    /// <summary>
    /// 扫字体转换
    /// </summary>
    [ValueConversion(typeof(double), typeof(string))]
    public class DoubleValueConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                // A null value throws inside the try and is shown as "0".
                return value.ToString();
            }
            catch (Exception)
            {
                return "0";
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                // double.Parse uses the current culture, not the culture argument, and non-string
                // values fail the cast and return 0.
                return double.Parse((string)value);
            }
            catch (Exception)
            {
                return 0;
            }
        }
    }
}
