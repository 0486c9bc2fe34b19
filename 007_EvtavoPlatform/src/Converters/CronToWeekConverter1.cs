/*
 * Turns a cron-style schedule string into localized short weekday names joined by "/", for one-way
 * WPF bindings. Convert splits the text on single spaces, reads the sixth field (index 5), splits
 * it on commas and expands hyphen ranges. It then checks the digits 1 to 7 and appends the
 * resource text for Monday through Sunday in that fixed order. "*", "?" or a list holding all
 * seven digits yields the single every-day resource instead. Null input, text with no space, or
 * fewer than six fields give null.
 */
using System;
using System.Collections.Generic;

using System.Linq;
using System.Windows;
using System.Windows.Data;
using Evtavo.Platform.Global;

namespace Evtavo.Platform.Converters
{
    /// <summary>
    /// 将 Cron规则转换为每个星期
    /// </summary>
    public class CronToWeekConverter1 : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
           
            if (value == null)
            {
                return null;
            }
            var strNoteValue = value.ToString();
            if (strNoteValue == null || !strNoteValue.Contains(" "))
            {
                return null;
            }

            // Consecutive spaces produce empty entries and shift the fields, so "0 0 8 ? * 1,3"
            // reads "1,3" at index 5 but a doubled space does not; fields past the sixth are
            // ignored.
            var NoteStrList = strNoteValue.Split(' ').ToList();
            if (NoteStrList == null || NoteStrList.Count < 6)
            {
                return null;
            }

            if (NoteStrList[5] == null)
            {
                return null;
            }

            var CornWeekList = NoteStrList[5].Split(',').ToList(); //处理 1,2,3

            // ContrastCronList runs before ranges are expanded, so "1-7" is not caught here and
            // produces all seven day names below instead of the every-day text.
            if (NoteStrList[5] == "*" || NoteStrList[5] == "?" || ContrastCronList(new List<string>() { "1","2","3","4","5","6","7"}, CornWeekList))
            {
                return ResourceDictionaryManager.GetResource("UC_Reastart_EveryDay", null).ToString();
            }
            // A range such as "1-5" is expanded to 1,2,3,4,5 in place within the comma list. Both
            // ends must be integers, or Convert.ToInt32 throws.
            if (NoteStrList[5].Contains("-"))  //表示星期几到星期几
            {
                // The copy is enumerated while CornWeekList is cleared and refilled, since
                // enumerating the list being changed would throw. Example: "1-3,6" becomes
                // 1,2,3,6, and a reversed range such as "5-1" adds nothing.
                var ItemList = CornWeekList.ToList();
                CornWeekList.Clear();
                foreach (var item in ItemList)
                {
                    if (!item.Contains("-"))
                    {
                        CornWeekList.Add(item);
                        continue;
                    }
                    var StrList = item.Split('-').ToList();
                    for (int index = System.Convert.ToInt32(StrList[0]); index <= System.Convert.ToInt32(StrList[1]); index++)
                    {
                        CornWeekList.Add(index.ToString());
                    }
                }
            }

            string strResult = null;
            // Only the exact strings "1" to "7" count. Output order is fixed, so "5,1" gives
            // Monday then Friday, and duplicate entries are harmless.
            if (CornWeekList.Contains("1"))
            {
                strResult += ResourceDictionaryManager.GetResource("Simple_Monday", null) + "/";
            }
            if (CornWeekList.Contains("2"))
            {
                strResult += ResourceDictionaryManager.GetResource("Simple_Tuesday", null) + "/";
            }
            if (CornWeekList.Contains("3"))
            {
                strResult += ResourceDictionaryManager.GetResource("Simple_Wednesday", null) + "/";
            }
            if (CornWeekList.Contains("4"))
            {
                strResult += ResourceDictionaryManager.GetResource("Simple_Thursday", null) + "/";
            }
            if (CornWeekList.Contains("5"))
            {
                strResult += ResourceDictionaryManager.GetResource("Simple_Friday", null) + "/";
            }
            if (CornWeekList.Contains("6"))
            {
                strResult += ResourceDictionaryManager.GetResource("Simple_Saturday", null) + "/";
            }
            if (CornWeekList.Contains("7"))
            {
                strResult += ResourceDictionaryManager.GetResource("Simple_Sunday", null) + "/";
            }
            // strResult stays null when no digit matched, because += on a null string starts from
            // empty; the null-conditional keeps that null instead of throwing.
            strResult = strResult?.TrimEnd('/');
            return strResult;
        }


        /// <summary>
        /// 对比两个列表
        /// </summary>
        /// <param name="strList1"></param>
        /// <param name="strList2"></param>
        /// <returns></returns>
        private bool ContrastCronList(List<string> strList1, List<string> strList2)
        {
            // True when every item of strList1 appears in strList2; extra items in strList2 are
            // ignored.
            foreach (var t in strList1)
            {
                if (!strList2.Contains(t))
                {
                    return false;
                }
            }
            return true;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
