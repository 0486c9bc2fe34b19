/*
 * Chooses a vertical alignment from a number: null or a value parsing to 0 centers, and any other
 * integer aligns to the bottom.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Evtavo.Platform.Converters
{
    public class PositionToConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // int.Parse throws on non-integer text such as "1.5".
            if (value==null||int.Parse(value.ToString()) == 0)
            {
                return VerticalAlignment.Center;
            }
            return VerticalAlignment.Bottom;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return 0;
        }
    }
}
