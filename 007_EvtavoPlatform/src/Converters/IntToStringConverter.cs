/*
 * Turns integer codes into display labels using a lookup built from the converter parameter on
 * every call. Two parameter forms are read. One is a list of "code:label" pairs joined by '/'. The
 * other, with ';' and ':' but no '/', gives a single pair. A pair whose code is "Other" gives the
 * fallback label. ConvertBack ignores the parameter and simply parses the text back to an int.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace Evtavo.Platform.Converters
{
    public class IntToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Nothing is cached between calls, so the dictionary is rebuilt from the parameter
            // text every time a value is converted.
            Dictionary<int,string> dict =new Dictionary<int, string>();
            string othervalue = null;
            if (parameter != null)
            {
                string paras = parameter.ToString();
                
                // Example: "0:Off/1:On/Other:Unknown" gives codes 0 and 1 plus the fallback
                // "Unknown". Pieces with no colon are skipped, and only the first two
                // colon-separated parts of a piece are used.
                if (paras.Contains("/"))
                {
                    List<string> answers = paras.Split('/').ToList();
                    if (answers != null && answers.Count > 1)
                    {
                        foreach (string answer in answers)
                        {
                            if (answer.Contains(":"))
                            {
                                List<string> values = answer.Split(':').ToList();
                                if (values != null && values.Count > 1)
                                {
                                    if (values[0] == "Other")
                                    {
                                        othervalue = values[1];
                                    }
                                    else
                                    {
                                        // A repeated code makes Add throw ArgumentException, and a
                                        // code that is not an integer makes ToInt32 throw
                                        // FormatException.
                                        dict.Add(System.Convert.ToInt32(values[0]), values[1]);
                                    }
                                }
                            };
                        }
                    }
                }else if (paras.Contains(";") && paras.Contains(":"))
                {
                    // Here the whole parameter is split on ':', so only one pair is read and the
                    // label keeps any trailing ';'. For example, "1:On;" maps 1 to "On;".
                    List<string> values = paras.Split(':').ToList();
                    if (values != null && values.Count > 1)
                    {
                        if (values[0] == "Other")
                        {
                            othervalue = values[1];
                        }
                        else
                        {
                            dict.Add(System.Convert.ToInt32(values[0]), values[1]);
                        }
                    }
                }
                string answer2;
                // The value is parsed through its text, so a non-integer value such as "abc"
                // throws FormatException. With "0:Off/1:On", value 1 returns "On".
                if (value != null && dict.Count > 0 && dict.TryGetValue(System.Convert.ToInt32(value.ToString()), out answer2))
                {
                    return answer2;
                }
                
            }
            // Without an "Other" label, an unmatched value is shown as its own text, so 5 becomes
            // "5". A null value with no "Other" label returns null.
            if (value != null && othervalue == null)
            {
                return value.ToString();
            }
            // The "Other" label is used when the value is null or matches no listed code.
            return othervalue;
            
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Spaces are removed before parsing, so "1 024" becomes 1024. A null or blank value
            // yields 1.
            if (value != null && !string.IsNullOrWhiteSpace(value.ToString()))
            {
                return System.Convert.ToInt32(value.ToString().Replace(" ", ""));
            }
            return System.Convert.ToInt32("1");
        }
    }
}
