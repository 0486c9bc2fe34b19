/*
 * Turns the weekday, day-of-month and month selections of the CommonDate selection types into one
 * slash-separated display string each. Every method checks its flags in fixed calendar order,
 * appends a label and a '/' for each set flag, then trims the trailing '/'. Weekday and month
 * labels come from ResourceDictionaryManager.GetResource, so they follow the loaded resources,
 * while days of the month are plain numbers. The class holds no state, so calls are independent
 * and can come in any order.
 */
using System;
using Evtavo.Platform.Global;


namespace Evtavo.Platform.BLL.Screen.Common
{
    /// <summary>
    /// Holds no fields; each method reads only its argument and the resource lookup.
    /// </summary>
    public class RepeatWayConvert
    {
        /// <summary>
        /// Checks Sunday through Saturday in that order, so the output order is fixed by the code,
        /// not by the order in which the user ticked the days.
        /// </summary>
        public string GetWeekRepeatStr(CommonDate.WeekSelect weekSelect)
        {
            // Starting empty means a selection with no days checked comes back as an empty string,
            // not null.
            string reStr = "";
            if (weekSelect.IsCheckedSun)
            {
                // Each checked day adds its short label plus a '/' that separates it from the next
                // checked day.
                reStr = reStr + ResourceDictionaryManager.GetResource("Simple_Sunday")+"/";
            }
            if (weekSelect.IsCheckedMon)
            {
                reStr = reStr + ResourceDictionaryManager.GetResource("Simple_Monday") + "/";
            }
            if (weekSelect.IsCheckedTue)
            {
                reStr = reStr + ResourceDictionaryManager.GetResource("Simple_Tuesday") + "/";
            }
            if (weekSelect.IsCheckedWed)
            {
                reStr = reStr + ResourceDictionaryManager.GetResource("Simple_Wednesday") + "/";
            }
            if (weekSelect.IsCheckedThu)
            {
                reStr = reStr + ResourceDictionaryManager.GetResource("Simple_Thursday") + "/";
            }
            if (weekSelect.IsCheckedFri)
            {
                reStr = reStr + ResourceDictionaryManager.GetResource("Simple_Friday") + "/";
            }
            if (weekSelect.IsCheckedSat)
            {
                // Saturday is last, so no separator is appended here; any other last day leaves a
                // '/' for the final trim.
                reStr = reStr + ResourceDictionaryManager.GetResource("Simple_Saturday");
            }
            // For Sunday and Tuesday checked the code builds '<Sunday>/<Tuesday>/' and this
            // returns '<Sunday>/<Tuesday>', where the labels are the resource values.
            return reStr.TrimEnd('/');
        }

        /// <summary>
        /// Lists the selected days of the month as numbers from 1 to 31 in ascending order, with no
        /// resource lookup.
        /// </summary>
        public string GetMonthRepeatStr(CommonDate.MonthSelect monthSelect)
        {
            string reStr = "";
            if (monthSelect.IsNo1Selected)
            {
                // reStr is a string, so + concatenates left to right and the int becomes its
                // decimal text instead of being added numerically.
                reStr = reStr + 1 + "/";
            }
            if (monthSelect.IsNo2Selected)
            {
                reStr = reStr + 2 + "/";
            }
            if (monthSelect.IsNo3Selected)
            {
                reStr = reStr + 3 + "/";
            }
            if (monthSelect.IsNo4Selected)
            {
                reStr = reStr + 4 + "/";
            }
            if (monthSelect.IsNo5Selected)
            {
                reStr = reStr + 5 + "/";
            }
            if (monthSelect.IsNo6Selected)
            {
                reStr = reStr + 6 + "/";
            }
            if (monthSelect.IsNo7Selected)
            {
                reStr = reStr + 7 + "/";
            }
            if (monthSelect.IsNo8Selected)
            {
                reStr = reStr + 8 + "/";
            }
            if (monthSelect.IsNo9Selected)
            {
                reStr = reStr + 9 + "/";
            }
            if (monthSelect.IsNo10Selected)
            {
                reStr = reStr + 10 + "/";
            }
            if (monthSelect.IsNo11Selected)
            {
                reStr = reStr + 11 + "/";
            }
            if (monthSelect.IsNo12Selected)
            {
                reStr = reStr + 12 + "/";
            }
            if (monthSelect.IsNo13Selected)
            {
                reStr = reStr + 13 + "/";
            }
            if (monthSelect.IsNo14Selected)
            {
                reStr = reStr + 14 + "/";
            }
            if (monthSelect.IsNo15Selected)
            {
                reStr = reStr + 15 + "/";
            }
            if (monthSelect.IsNo16Selected)
            {
                reStr = reStr + 16 + "/";
            }
            if (monthSelect.IsNo17Selected)
            {
                reStr = reStr + 17 + "/";
            }
            if (monthSelect.IsNo18Selected)
            {
                reStr = reStr + 18 + "/";
            }
            if (monthSelect.IsNo19Selected)
            {
                reStr = reStr + 19 + "/";
            }
            if (monthSelect.IsNo20Selected)
            {
                reStr = reStr + 20 + "/";
            }
            if (monthSelect.IsNo21Selected)
            {
                reStr = reStr + 21 + "/";
            }
            if (monthSelect.IsNo22Selected)
            {
                reStr = reStr + 22 + "/";
            }
            if (monthSelect.IsNo23Selected)
            {
                reStr = reStr + 23 + "/";
            }
            if (monthSelect.IsNo24Selected)
            {
                reStr = reStr + 24 + "/";
            }
            if (monthSelect.IsNo25Selected)
            {
                reStr = reStr + 25 + "/";
            }
            if (monthSelect.IsNo26Selected)
            {
                reStr = reStr + 26 + "/";
            }
            if (monthSelect.IsNo27Selected)
            {
                reStr = reStr + 27 + "/";
            }
            if (monthSelect.IsNo28Selected)
            {
                reStr = reStr + 28 + "/";
            }
            if (monthSelect.IsNo29Selected)
            {
                reStr = reStr + 29 + "/";
            }
            if (monthSelect.IsNo30Selected)
            {
                reStr = reStr + 30 + "/";
            }
            if (monthSelect.IsNo31Selected)
            {
                // Day 31 is last and gets no separator, matching the Saturday case in the weekday
                // method.
                reStr = reStr + 31;
            }
            // Days 1, 15 and 31 selected build '1/15/31' directly; days 3 and 7 build '3/7/',
            // which is trimmed to '3/7'.
            return reStr.TrimEnd('/');
        }

        /// <summary>
        /// Same pattern for months January to December, looked up by full English month-name
        /// resource keys.
        /// </summary>
        public string GetYearRepeatStr(CommonDate.YearSelect yearSelect)
        {
            string reStr = "";
            if (yearSelect.IsJanSelected)
            {
                reStr =reStr + ResourceDictionaryManager.GetResource("January") + "/";
            }
            if (yearSelect.IsFebSelected)
            {
                reStr = reStr +  ResourceDictionaryManager.GetResource("February") + "/"; 

            }
            if (yearSelect.IsMarSelected)
            {
                reStr = reStr +  ResourceDictionaryManager.GetResource("March") + "/";
            }
            if (yearSelect.IsAprSelected)
            {
                reStr = reStr +  ResourceDictionaryManager.GetResource("April") + "/";
            }
            if (yearSelect.IsMaySelected)
            {
                reStr = reStr +  ResourceDictionaryManager.GetResource("May") + "/";
            }
            if (yearSelect.IsJunSelected)
            {
                reStr = reStr + ResourceDictionaryManager.GetResource("June") + "/";
            }
            if (yearSelect.IsJulSelected)
            {
                reStr = reStr + ResourceDictionaryManager.GetResource("July") + "/";
            }
            if (yearSelect.IsAugSelected)
            {
                reStr = reStr + ResourceDictionaryManager.GetResource("August") + "/";

            }
            if (yearSelect.IsSepSelected)
            {
                reStr = reStr + ResourceDictionaryManager.GetResource("September") + "/";
            }
            if (yearSelect.IsOctSelected)
            {
                reStr = reStr + ResourceDictionaryManager.GetResource("October") + "/";
            }
            if (yearSelect.IsNovSelected)
            {
                reStr = reStr + ResourceDictionaryManager.GetResource("November") + "/";
            }
            if (yearSelect.IsDecSelected)
            {
                // December is last and needs no separator; with no month selected the method
                // returns an empty string.
                reStr = reStr + ResourceDictionaryManager.GetResource("December");
            }
            // Removes the separator after the last selected month, so March and June give
            // '<March>/<June>'.
            return reStr.TrimEnd('/');
        }
    }
}
