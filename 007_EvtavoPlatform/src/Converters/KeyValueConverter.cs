/*
 * Maps a bound value to localized text by using the converter parameter as a table of
 * "key:resourceKey" pairs separated by "|". A matching key returns that resource from
 * ResourceDictionaryManager. Unmatched or null values pass through unchanged. Conversion back is
 * not supported.
 */
using System;
using System.Collections.Generic;
using System.Windows.Data;
using Evtavo.Platform.Global;

namespace Evtavo.Platform.Converters
{
	/// <summary> 键值转换器 </summary>
    public class KeyValueConverter : IValueConverter
    {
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
            // The parameter is required, because it is split before any null check. For example, a
            // parameter "0:Off|1:On" with value 1 returns the resource named "On".
            string[] strArr = parameter.ToString().Split('|');
            if (value != null)
            {
                Dictionary<string, string> dictionary = new Dictionary<string, string>();
                foreach (string str in strArr)
                {
                    // Segments without ":" are skipped, and text after a second ":" is dropped. A
                    // repeated key makes Dictionary.Add throw ArgumentException.
                    if (str.Contains(":"))
                    {
                        string[] tmpStrArr = str.Split(':');
                        dictionary.Add(tmpStrArr[0], tmpStrArr[1]);
                    }
                }

                string result;
                // Lookup uses the exact, case-sensitive text of value.ToString(), so a bool true
                // needs the key "True".
                if (dictionary.TryGetValue(value.ToString(), out result))
                {
                    return ResourceDictionaryManager.GetResource(result);
                }
            }
            return value;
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
    }
}
