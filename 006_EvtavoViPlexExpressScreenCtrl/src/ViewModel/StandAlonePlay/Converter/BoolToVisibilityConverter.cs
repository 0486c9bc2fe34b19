/*
 * Maps true to Visibility.Visible and false to Visibility.Collapsed, so a hidden element takes no
 * layout space. The value must be a boxed bool or the cast throws, and ConvertBack returns null,
 * so this suits one-way bindings only.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Evtavo.ViPlex.Express.ScreenCtrl.ViewModel.StandAlonePlay.Converter
{
    public class BoolToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool expandSet = (bool)value;
            if (expandSet)
            {
                return Visibility.Visible;
            }
            else
            {
                return Visibility.Collapsed;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
