/*
 * Turns sensor readings into display text. Wind direction codes become localized names through
 * ResourceDictionaryManager, and the exact text "-1000.0" becomes "--". Any other value is shown
 * as its own text. Null, empty or whitespace-only values give null. Conversion back is not
 * supported.
 */
using System;
using System.Windows.Data;
using Evtavo.Platform.Global;

namespace Evtavo.Platform.Converters
{
	/// <summary> 新风系统预览改成中文 </summary>
    public class SensorPreviewValueConverter : IValueConverter
    {
        #region IValueConverter 成员

        /// <summary>实现IValueConverter接口中的Convert函数
        /// <note>Convert用于将源数据转变为目标输出，这个过程称为数据绑定</note>
        /// </summary>
        /// <param name="value">表示自Binding源属性传过来的数据</param>
        /// <param name="targetType">绑定目标属性的类型</param>
        /// <param name="parameter">Convert函数的参数，可能是多参数，如果使用绑定参数，参数类型必须是字符串类型</param>
        /// <param name="culture">CultureInfo类，用于表示语言文化相关的信息</param>
        /// <returns>返回转换的结果</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Whitespace-only text counts as empty here, so it yields null instead of being shown.
            if (string.IsNullOrWhiteSpace(value == null ? null : value.ToString()))
            {
                return null;
            }

            string name = "";
            // Each case needs an exact, case-sensitive match of value.ToString(). Lowercase or
            // padded codes fall to the default and show unchanged.
            switch (value == null ? null : value.ToString())
            {
                case "WIND_DIRECTION_NORTH":
                    name = ResourceDictionaryManager.GetResource("Wind_N");
                    break;

                case "WIND_DIRECTION_NORTHEAST":
                    name = ResourceDictionaryManager.GetResource("Wind_NE");
                    break;

                case "WIND_DIRECTION_EAST":
                    name = ResourceDictionaryManager.GetResource("Wind_E");
                    break;

                case "WIND_DIRECTION_SOUTHEAST":
                    name = ResourceDictionaryManager.GetResource("Wind_SE");
                    break;

                case "WIND_DIRECTION_SOUTH":
                    name = ResourceDictionaryManager.GetResource("Wind_S");
                    break;

                case "WIND_DIRECTION_SOUTHWEST":
                    name = ResourceDictionaryManager.GetResource("Wind_SW");
                    break;

                case "WIND_DIRECTION_WEST":
                    name = ResourceDictionaryManager.GetResource("Wind_W");
                    break;

                // Only the exact text WIND_DIRECTION_WEST_NORTH maps to Wind_NW. Any other
                // spelling of that direction reaches the default and is shown raw.
                case "WIND_DIRECTION_WEST_NORTH":
                    name = ResourceDictionaryManager.GetResource("Wind_NW");
                    break;

                // This matches text only. A double -1000 formats as "-1000", does not match, and
                // is shown as "-1000".
                case "-1000.0":
                    name = "--";
                    break;

                default:
                    // Numbers and unknown codes are returned as their ToString text, which for
                    // doubles follows the current culture.
                    name = value.ToString();
                    break;
            }

            return name;
        }

        /// <summary>实现IValueConverter接口中的ConvertBack函数
        /// <note>这个函数很少用到</note>
        /// </summary>
        /// <param name="value">表示自Binding源属性传过来的数据。如果这个函数需要使用那就意味着你使用的Binding绑定属性不是“OneWay”模式的，使用TwoWay双向模式才用使用这个函数</param>
        /// <param name="targetType">绑定目标属性的类型</param>
        /// <param name="parameter">ConvertBack函数的参数，可能是多参数，如果使用绑定参数，参数类型必须是字符串类型</param>
        /// <param name="culture">CultureInfo类，用于表示语言文化相关的信息</param>
        /// <returns>返回反向转换的结果</returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
        #endregion
    }
}
