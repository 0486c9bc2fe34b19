/*
 * Binding converter that maps true to Visible and false to Collapsed, so a false value frees the
 * element's layout space. Converting back returns null, so it suits one-way bindings.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Evtavo.ViPlex.Express.ScreenCtrl.View.TerminalInfo.Converter
{
    public class BoolToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Unboxing throws when the bound value is null or not a bool.
            bool temValue = (bool)value;
            if (temValue)
            {
                return Visibility.Visible;
            }
            else
            {
                return Visibility.Collapsed;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
