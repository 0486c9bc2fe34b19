/*
 * Reports whether a TextBlock's text is wider than the space it was given, for showing something
 * only when text is cut off. It copies the text and font settings into a fresh TextBlock and
 * measures it with no size limit. That natural width is compared with the real block's rendered
 * width. The result is Visible when the text overflows, Hidden when it fits, and Collapsed for
 * null.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Evtavo.Platform.Converters
{
    public class TrimmedTextBlockVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null) return Visibility.Collapsed;
 
            if (value is System.Windows.Controls.TextBlock)
            {
                var actualTextBlock = (System.Windows.Controls.TextBlock)value;
                // A separate block is measured so the real one's layout is not touched. Only the
                // text and font properties are copied, so padding and wrapping settings do not
                // affect the measured width.
                var tempTextBlock = new System.Windows.Controls.TextBlock();
                tempTextBlock.Text = actualTextBlock.Text;
                tempTextBlock.FontFamily = actualTextBlock.FontFamily;
                tempTextBlock.FontSize = actualTextBlock.FontSize;
                tempTextBlock.FontWeight = actualTextBlock.FontWeight;
                tempTextBlock.FontStyle = actualTextBlock.FontStyle;
                tempTextBlock.FontStretch = actualTextBlock.FontStretch;
                tempTextBlock.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                // ActualWidth is 0 until the real block has been laid out, so any non-empty text
                // reports Visible before the first layout pass.
                return actualTextBlock.ActualWidth < tempTextBlock.DesiredSize.Width ? Visibility.Visible : Visibility.Hidden;
            }
            else
            {
                // This element is new and empty and is never arranged, so both widths are 0. The
                // result is Hidden whatever the value was.
                var actualFrameworkElement = new FrameworkElement();
                actualFrameworkElement.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                return actualFrameworkElement.ActualWidth < actualFrameworkElement.DesiredSize.Width ? Visibility.Visible : Visibility.Hidden;
            }
        }
        /// <summary>
        /// One-way only: writing back throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
