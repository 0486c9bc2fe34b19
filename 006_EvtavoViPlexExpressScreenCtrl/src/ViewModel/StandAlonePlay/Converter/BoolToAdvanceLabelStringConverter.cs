/*
 * Turns a bool into the label text for the advanced-settings toggle: false gives the
 * TI_ShowAdvance resource string and true gives TI_HideAdvance. The value must be a boxed bool,
 * since a null or other type makes the cast throw. ConvertBack returns null, so bindings can only
 * go one way.
 */
using Evtavo.Platform.Global;
using System;
using System.Globalization;
using System.Windows.Data;

namespace Evtavo.ViPlex.Express.ScreenCtrl.ViewModel.StandAlonePlay.Converter
{
    public class BoolToAdvanceLabelStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool expandSet = (bool)value;
            if (!expandSet)
            {
                return ResourceDictionaryManager.GetResource("TI_ShowAdvance").ToString();
            }
            else
            {
                return ResourceDictionaryManager.GetResource("TI_HideAdvance").ToString();
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
