/*
 * Maps a bound value to a WPF Visibility. Null becomes Collapsed, and anything else is read as a
 * boolean. A parameter whose text is "-1" inverts the mapping, so false shows and true collapses.
 * ConvertBack returns true only for Visibility.Visible and ignores the parameter, so with "-1" a
 * two-way round trip does not restore the source value.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Evtavo.Platform.Converters
{
	/// <summary> 布尔类型转换显示转换器 </summary>
    public class BooleanToVisibilityConverter : IValueConverter
    {
        /// <summary>值转换
        /// <remarks>如果值为null,则显示为隐藏状态</remarks>
        /// </summary>
        /// <param name="value">值</param>
        /// <param name="targetType">转换目标类型</param>
        /// <param name="parameter">参数</param>
        /// <param name="culture">文化区域,如果此值可以为null,如果为null,在调整包含Converter的UI控件显示时,将导致不能正常显示!!!</param>
        /// <returns>转换成的返回值</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return Visibility.Collapsed;
            }

            // System.Convert.ToBoolean treats non-zero numbers as true and accepts the text "true"
            // or "false" in any case. Other text throws FormatException.
            bool isVisible = System.Convert.ToBoolean(value);

            Visibility returnValue;
            if (parameter != null && parameter.ToString() == "-1")
            {
                returnValue = isVisible ? Visibility.Collapsed : Visibility.Visible;
            }
            else
            {
                returnValue = isVisible ? Visibility.Visible : Visibility.Collapsed;
            }

            // Returns the Visibility enum value itself.
            return returnValue;
        }

        /// <summary>转换
        /// <remarks>显示状态为Visible时返回true</remarks>
        /// </summary>
        /// <param name="value">值</param>
        /// <param name="targetType">目标类型</param>
        /// <param name="parameter">参数</param>
        /// <param name="culture">区域文化.可以为null</param>
        /// <returns>是否显示</returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The cast throws when value is not a Visibility. Hidden and Collapsed both give
            // false.
            return (Visibility)value == Visibility.Visible ? true : false;
        }
    }
}
