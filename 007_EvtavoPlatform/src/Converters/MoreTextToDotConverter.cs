/*
 * Fits a text into the width left beside a TextBlock, returning the text whole or cut with "...",
 * and also writes to the controls it is given. values must be exactly four: the text, the
 * TextBlock whose font is used for measuring, the available width as a double, and a Label.
 * GetTextSize measures with FormattedText in that font; Convert uses it first on the full text,
 * then on shorter candidates.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace Evtavo.Platform.Converters
{
    public class MoreTextToDotConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Any other count returns the literal "ConvertString".
            if (values.Count() == 4)
            {
                string strOutPut = values[0].ToString();

                if (values[1] is TextBlock)
                {
                    TextBlock tb = (TextBlock)values[1];
                    Typeface current = new Typeface(tb.FontFamily, tb.FontStyle, tb.FontWeight, tb.FontStretch);
                    // maxWidth is values[2] minus 84; a width of 300 leaves 216.
                    int stepw = 84;
                    values[2].GetType();
                    if (values[2] is double)
                    {
                        double maxWidth = (double)values[2]- stepw;
                        double width = GetTextSize(strOutPut, current, tb.FontSize);
                        // When the text fits, the Label gets the leftover width, for example 216 -
                        // 150 = 66, and control falls through to return the full text.
                        if (width <= maxWidth)
                        {
                            double labelWidth = maxWidth - width;
                            tb.Text = strOutPut;
                            if (values[3] is Label)
                            {
                                Label lb = (Label)values[3];
                                lb.Width = labelWidth;
                            }
                            tb.ToolTip = null;
                        }
                        else
                        {
                            tb.Width = maxWidth;
                            tb.ToolTip = strOutPut;
                            if (strOutPut.Count() < 3)
                            {
                                return "...";
                            }
                            else
                            {
                                // Each step drops three more characters. For 20 characters it
                                // tries 20, 17, 14 and so on with "..." appended, and returns the
                                // first candidate strictly narrower than maxWidth. Once the count
                                // reaches zero or below it returns "..." alone.
                                for (int step = 0; step < 10086; ++step)
                                {
                                    int strCount = strOutPut.Count() - 3 * step;
                                    if (strCount > 0)
                                    {
                                        string strFinal = strOutPut.Substring(0, strCount) + "...";
                                        if (GetTextSize(strFinal, current, tb.FontSize) < maxWidth)
                                        {
                                            tb.ToolTip = strOutPut;
                                            return strFinal;
                                        }
                                    }
                                    else
                                    {
                                        tb.ToolTip = strOutPut;
                                        return "..."; 
                                    }
                                }
                            }
                        }
                    }
                }
                // Also reached when values[1] is not a TextBlock or values[2] is not a boxed
                // double; a boxed int fails the is-double test.
                return values[0].ToString();
            }
            return "ConvertString";
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
        private double GetTextSize(string s, Typeface f, double fontSize)
        {
            // The width includes trailing whitespace and uses Display formatting with the current
            // UI culture; the brush does not affect the measurement.
            FormattedText ft = new FormattedText(
            s,
            CultureInfo.CurrentUICulture,
            FlowDirection.LeftToRight,
            f,
            fontSize,
            Brushes.Red,
            null,
            TextFormattingMode.Display);
            return ft.WidthIncludingTrailingWhitespace;       
        }
    }

}
