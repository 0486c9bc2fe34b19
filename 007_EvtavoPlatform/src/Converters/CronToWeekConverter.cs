/*
 * Turns a cron expression into a short localized list of weekdays. The text is split on spaces,
 * and the sixth field (index 5) is read as day-of-week, with 1 as Sunday through 7 as Saturday.
 * "*", "?" or a comma list holding every number 1-7 gives the "every day" resource string.
 * Otherwise the matching day names from ResourceDictionaryManager are joined with "/" in
 * Monday-to-Sunday order. Input with no space or fewer than six fields gives null.
 */
using System;
using System.Linq;
using System.Windows.Data;
using Evtavo.Platform.Global;

namespace Evtavo.Platform.Converters
{
    public class CronToWeekConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null) return null;
            var str = value.ToString();
            if (str == null || !str.Contains(" ")) return null;
            var list = str.Split(' ').ToList();
            if (list == null || list.Count < 6) return null;
            if (list[5] == null) return null;
            var weekList = list[5].Split(',').ToList();
            // ContrastCronList only looks at comma-split items, so "1,2,3,4,5,6,7" in any order
            // counts as every day. A range such as "1-7" is not expanded at this point, so it
            // falls through and lists all seven names.
            if (list[5] == "*" || list[5] == "?" || ContrastCronList(new System.Collections.Generic.List<string> { "1", "2", "3", "4", "5", "6", "7" }, weekList))
                return ResourceDictionaryManager.GetResource("UC_Reastart_EveryDay").ToString();
            // A range such as "2-6" expands to 2,3,4,5,6, also within a comma list; a non-numeric
            // end throws.
            if (list[5].Contains("-"))
            {
                weekList.Clear();
                foreach (var item in list[5].Split(','))
                {
                    var handleList = item.Split('-').ToList();
                    // An item without a dash splits into one element, so its start and end are the
                    // same number. For example, "2-4,6" yields 2, 3, 4 and 6.
                    for (int i = System.Convert.ToInt32(handleList[0]); i <= System.Convert.ToInt32(handleList[handleList.Count - 1]); i++)
                    {
                        weekList.Add(i.ToString());
                    }
                }
            }
            string str1 = null;
            // Checks run from "2" to "7" and then "1", so Sunday is always placed last. For
            // example, "1,2" gives the Monday name, then the Sunday name.
            if (weekList.Contains("2"))
            {
                str1 = str1 + ResourceDictionaryManager.GetResource("Simple_Monday") + "/";
            }
            if (weekList.Contains("3"))
            {
                str1 = str1 + ResourceDictionaryManager.GetResource("Simple_Tuesday") + "/";
            }
            if (weekList.Contains("4"))
            {
                str1 = str1 + ResourceDictionaryManager.GetResource("Simple_Wednesday") + "/";
            }
            if (weekList.Contains("5"))
            {
                str1 = str1 + ResourceDictionaryManager.GetResource("Simple_Thursday") + "/";
            }
            if (weekList.Contains("6"))
            {
                str1 = str1 + ResourceDictionaryManager.GetResource("Simple_Friday") + "/";
            }
            if (weekList.Contains("7"))
            {
                str1 = str1 + ResourceDictionaryManager.GetResource("Simple_Saturday") + "/";
            }
            if (weekList.Contains("1"))
            {
                str1 = str1 + ResourceDictionaryManager.GetResource("Simple_Sunday") + "/";
            }
            // Drops the separator appended after the last name, so two days end with a single "/"
            // between them.
            str1 = str1.TrimEnd('/');
            return str1;
        }
        /// <summary>
        /// Returns true when every item of strList1 occurs in strList2. Extra or repeated items in
        /// strList2 make no difference.
        /// </summary>
        private bool ContrastCronList(System.Collections.Generic.List<string> strList1, System.Collections.Generic.List<string> strList2)
        {
            foreach (var str in strList1)
            {
                if (!strList2.Contains(str))
                {
                    return false;
                }
            }
            return true;
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
