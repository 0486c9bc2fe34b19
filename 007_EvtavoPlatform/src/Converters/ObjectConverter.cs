/*
 * Compares a value against a parameter of the form "match:ifEqual:ifNot", which is lowercased and
 * split on ':'. Convert returns the ifEqual text on a case-insensitive match and the ifNot text
 * otherwise, including for null. ConvertBack reverses only the ifEqual case.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace Evtavo.Platform.Converters
{
    public class ObjectConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Lowercasing here means the returned texts come back lowercase. A parameter with
            // fewer than three parts throws IndexOutOfRangeException when a missing part is read.
            string[] answer = parameter.ToString().ToLower().Split(':');
            if (value == null)
            {
                return answer[2] ;
            }
            if (answer[0].Contains("|"))
            {
                // With "a|b:yes:no", value "B" returns "yes" and value "c" returns "no".
                var vArry = answer[0].Split('|');
                if (vArry.Contains(value.ToString().ToLower()))
                {
                    return answer[1];
                }
                return answer[2]; 
            }
            if (!answer[0].Equals(value.ToString().ToLower()))
            {
                return answer[2]; 
            }
            return answer[1];
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Binding.DoNothing leaves the bound source unchanged instead of writing a value.
            var invalue1 = Binding.DoNothing;
            string[] answer = parameter.ToString().ToLower().Split(':');
            if (value == null)
            {
                return invalue1;
            }
            // Any value other than the ifEqual text leaves the source as it is.
            if (value.ToString().ToLower() != answer[1])
            {
                return invalue1; // other value
            }
            if (!answer[0].Contains('|'))
            {
                return answer[0]; // other value
            }
            // With "a|b:yes:no", "Yes" converts back to "a", the first alternative.
            var masterValue = answer[0].Split('|')[0];
            return masterValue; // master value
        }
    }
}
