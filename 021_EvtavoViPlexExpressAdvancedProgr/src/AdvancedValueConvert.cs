/*
 * WPF value converters for the advanced program views. Each one turns a bound value into display
 * text, a brush, an opacity or a flag, and none of them converts back. Day names and the scheduled
 * note come from localized resources through GetResource. Brushes are looked up in the application
 * resources once for each converter instance. The schedule converters read the selection and edit
 * state of a ScheduleData, the resolution converter reads a match flag on a PlayListData, and the
 * opacity converter checks only which model type is bound.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

using Evtavo.Platform.BLL.Screen;
using Evtavo.Platform.Global;
using Evtavo.Platform.Helper;
using Evtavo.Platform.Model.Data;
using Evtavo.Platform.Source.Data;
using Evtavo.ViPlex.Express.AdvancedProgram.ViewModel;
using Evtavo.ViPlex.Express.PlayList.ViewModel;

using static Evtavo.Platform.Global.ResourceDictionaryManager;

namespace Evtavo.ViPlex.Express.AdvancedProgram
{
    /// <summary>
    /// 将日期转换为星期简称
    /// </summary>
    public class WeekToShortConverter : IValueConverter
    {
        public object Convert(object value,
            Type targetType,
            object parameter,
            CultureInfo culture)
        {
            // A boxed DateTime? that holds a value also matches this test, so nullable dates bound
            // to this converter get a day name as well.
            if (value is DateTime)
            {
                DateTime time = (DateTime)value;

                // Each day maps to a resource key with the "Simple_" prefix. For example, a
                // DateTime that falls on a Wednesday yields the localized text stored under
                // Simple_Wednesday.
                switch (time.DayOfWeek)
                {
                    case DayOfWeek.Sunday:
                        return GetResource("Simple_Sunday").ToString();

                    case DayOfWeek.Monday:
                        return GetResource("Simple_Monday").ToString();

                    case DayOfWeek.Tuesday:
                        return GetResource("Simple_Tuesday").ToString();

                    case DayOfWeek.Wednesday:
                        return GetResource("Simple_Wednesday").ToString();

                    case DayOfWeek.Thursday:
                        return GetResource("Simple_Thursday").ToString();

                    case DayOfWeek.Friday:
                        return GetResource("Simple_Friday").ToString();

                    case DayOfWeek.Saturday:
                        return GetResource("Simple_Saturday").ToString();

                    default:
                        return "";
                }
            }
            else if (value == null) { return null; }
            else return value.ToString();
        }

        public object ConvertBack(object value,
            Type targetType,
            object parameter,
            System.Globalization.CultureInfo culture)
        {
            // ConvertBack throws, so any binding that uses this converter must be one-way.
            throw new NotImplementedException();
        }
    }
    public class AdvancedValueConverter
    {
    }

    #region 分享排期界面显示
    public class SelectScheduleToForegroundConverter : IValueConverter
    {
        /// <summary>
        /// Both brushes are read from Application.Current.Resources when the converter is
        /// constructed. Application.Current must therefore exist at that moment, and an existing
        /// instance does not see later changes to these resources.
        /// </summary>
        SolidColorBrush GridDataConstraintNameColor = (SolidColorBrush)Application.Current.Resources["GridDataConstraintNameColor"];
        SolidColorBrush GridDataConstraintSelectedNameColor = (SolidColorBrush)Application.Current.Resources["GridDataConstraintSelectedNameColor"];
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is ScheduleData)
            {
                ScheduleData scheduleData = value as ScheduleData;
                // Only a ScheduleData whose IsSelected is true gets the selected brush. Every
                // other value, including null or a value of another type, falls back to the normal
                // name color.
                if (scheduleData?.IsSelected == true)
                {
                    return GridDataConstraintSelectedNameColor;
                }
                else
                {
                    return GridDataConstraintNameColor;
                }
            }
            return GridDataConstraintNameColor;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
    #endregion

    #region 分享排期界面显示
    public class SelectScheduleToPublishNotesConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is ScheduleData)
            {
                ScheduleData scheduleData = value as ScheduleData;
                // The text is decided inside the loop, on the first constraint. A DateEditTag of 2
                // gives the localized UserScheduled note and any other tag gives "/". A schedule
                // with no constraints reaches the "/" at the end.
                foreach (var item in scheduleData?.Constraints)
                {
                    DateTimeStyles styles = DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal;

                    // Start and end times must match this exact pattern: date, literal T, time,
                    // literal Z, then an offset such as +08:00. A string of any other shape makes
                    // ParseExact throw FormatException, which propagates out of the binding
                    // conversion.
                    var str1 = DateTime.ParseExact(item.startTime,
                        "yyyy-MM-dd'T'HH:mm:ss'Z'zzz",
                        CultureInfo.InvariantCulture, styles).ToLocalTime();

                    var str2 = DateTime.ParseExact(item.endTime,
                        "yyyy-MM-dd'T'HH:mm:ss'Z'zzz",
                        CultureInfo.InvariantCulture, styles).ToLocalTime();
                    if (scheduleData?.DateEditTag != 2)
                    {
                        return "/";
                    }
                    else
                    {
                        return GetResource("UserScheduled");
                    }
                }
            }
            return "/";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
    #endregion

    #region 节目分辨率匹配颜色
    /// <summary>
    /// 根据节目单分辨率是否匹配返回对应颜色
    /// </summary>
    public class PlayListToMatchWidthHeightColorConverter : IValueConverter
    {
        /// <summary>
        /// As in the schedule foreground converter, both brushes are captured from the application
        /// resources when the converter is constructed.
        /// </summary>
        SolidColorBrush ProgramNotMatchResolutionColor = (SolidColorBrush)Application.Current.Resources["ProgramNotMatchResolutionColor"];
        SolidColorBrush WeekDayColorScheduling = (SolidColorBrush)Application.Current.Resources["WeekDayColorScheduling"];
        #region IValueConverter Members
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is PlayListData)
            {
                PlayListData playList = value as PlayListData;
                // A playlist whose resolution matches gets the normal scheduling color, and a
                // PlayListData that does not match gets the mismatch color. Values that are not
                // PlayListData also get the normal color.
                if (playList?.IsMatchSchedulResolution == true)
                {
                    return WeekDayColorScheduling;
                }
                else
                {
                    return ProgramNotMatchResolutionColor;
                }
            }
            return WeekDayColorScheduling;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
        #endregion
    }
    #endregion

    #region 获取透明度


    public class SearchPixelDisplayConverter : IValueConverter
    {
        /// <summary>
        /// 转换
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any instance of PixelDisplayModel, ScreenProtoModel or
            // ProductModelSpecificationModel yields opacity 1. Null and every other type yield
            // 0.5. The 1 is boxed as an int and the 0.5 as a double.
            if (value is PixelDisplayModel)
            {
                PixelDisplayModel playList = value as PixelDisplayModel;
                if (playList == null)
                {
                    return 0.5;
                }
                else
                {
                    return 1;
                }
            }
            else if (value is ScreenProtoModel)
            {
                ScreenProtoModel playList = value as ScreenProtoModel;
                if (playList == null)
                {
                    return 0.5;
                }
                else
                {
                    return 1;
                }
            }
            else if (value is ProductModelSpecificationModel)
            {
                ProductModelSpecificationModel playList = value as ProductModelSpecificationModel;
                if (playList == null)
                {
                    return 0.5;
                }
                else
                {
                    return 1;
                }
            }
            return 0.5;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
    /// <summary>
    /// 返回值为Boolean类型的控制焦点框的状态
    /// </summary>
    public class SelectedScheduleDataList2ToBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is ObservableCollection<ScheduleData>)
            {
                ObservableCollection<ScheduleData> selectedScheduleDataList = value as ObservableCollection<ScheduleData>;
                if (selectedScheduleDataList == null)
                {
                    return false;
                }
                // Returns true when at least one schedule in the collection is selected, and false
                // for an empty collection.
                bool isSelectedAll = selectedScheduleDataList.Any(x => x.IsSelected == true);
                return isSelectedAll ? true : false;
            }
            return Visibility.Collapsed;

        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
    #endregion
}
