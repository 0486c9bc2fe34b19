/*
 * Binding converter that turns a bool into localized label text: false gives the TI_ShowAdvance
 * resource and true gives TI_HideAdvance. Conversion back is not supported.
 */
using Evtavo.Platform.Global;
using System;
using System.Windows.Data;

namespace Evtavo.ViPlex.Express.ScreenCtrl.View.TerminalInfo.Converter
{
    public class BoolToAdvanceLabelStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null or non-bool value makes this unboxing cast throw.
            bool temValue = (bool)value;
            if (!temValue)
            {
                return ResourceDictionaryManager.GetResource("TI_ShowAdvance").ToString();                
            }
            else
            {
                return ResourceDictionaryManager.GetResource("TI_HideAdvance").ToString();                            
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // One-way only: any value converted back becomes null.
            return null;
        }        
    }
}
