/*
 * Tests several bound values against conditions packed into the parameter and returns a Visibility
 * or a bool. The lowercased parameter has five ":"-separated parts: per-value conditions split by
 * ";", a combiner ("&" for all, anything else for any), the result when true, the result when
 * false, and a number choosing the result type. ConvertValue turns the chosen result text into the
 * typed value.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Data;

namespace Evtavo.Platform.Converters
{
	/// <summary> 多因素条件转换器 </summary>
    public class MultiObjectConverter : IMultiValueConverter
    {
        /// <summary>值转换</summary>
        /// <param name="values">值</param>
        /// <param name="targetType">目标类型</param>
        /// <param name="parameter">参数</param>
        /// <param name="culture">区域文化</param>
        /// <returns>值的结果对象</returns>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The whole parameter is lowercased, so "Collapsed" becomes "collapsed" and value
            // matching ignores case. For example, "true;1|2:&:visible:collapsed:1" with values
            // true and 2 gives Visible.
            var paramArray = parameter.ToString().ToLower().Split(':');
            var paramConditionArray = paramArray[0].Split(';');
            if (values.Length != paramConditionArray.Length)
            {
                // When the number of values differs from the number of conditions, the false
                // result is returned without testing any value.
                return this.ConvertValue(paramArray[3], paramArray[4]);
            }

            int resultCount = 0;
            string valueTemp = string.Empty;
            IList<string> valueList = null;
            for (int i = 0; i < values.Length; i++)
            {
                // A null value is compared as empty text, so it matches only an empty condition.
                valueTemp = values[i] != null ? values[i].ToString().ToLower() : string.Empty;
                // A condition containing "|" lists alternatives, and the value matches if it
                // equals any one of them.
                if (paramConditionArray[i].Contains("|"))
                {
                    valueList = paramConditionArray[i].Split('|');
                    resultCount += valueList.Contains(valueTemp) ? 1 : 0;
                }
                else
                {
                    resultCount += paramConditionArray[i].Equals(valueTemp) ? 1 : 0;
                }
            }

            valueList = null;
            valueTemp = string.Empty;
            // With "&" every value must match, otherwise one match is enough. For example, values
            // (true, 3) against "true;1|2" give resultCount 1, which is false under "&" and true
            // otherwise.
            bool convertResult = paramArray[1].Equals("&") ? resultCount == values.Length : resultCount > 0;
            return this.ConvertValue(convertResult ? paramArray[2] : paramArray[3], paramArray[4]);
        }

        /// <summary>转换相反的动作</summary>
        /// <param name="value">值</param>
        /// <param name="targetTypes">类型</param>
        /// <param name="parameter">参数</param>
        /// <param name="culture">区域文化</param>
        /// <returns>转换后Object类型的返回值</returns>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        /// <summary>枚举相关状态值</summary>
        private enum ConvertResult
        {
            /// <summary>Visibility.Collapsed or Visibility.Visible</summary>
            显示类型 = 1,

            /// <summary>True or False</summary>
            布尔类型 = 2,

            /// <summary>Result值为字符串</summary>
            字符串类型 = 3,

            /// <summary>Result值为整型</summary>
            整型 = 4,

            /// <summary>Result值为小数型</summary>
            小数型 = 5,

            /// <summary>Result值为画刷类型</summary>
            画刷类型 = 6,

            /// <summary>Result值为样式类型</summary>
            样式类型 = 7,

            /// <summary>Result值为模板类型</summary>
            模板类型 = 8
        }

        /// <summary>得到值的转换内容</summary>
        /// <param name="result">值的结果字符串</param>
        /// <param name="enumStr">转换的类型枚举字符串</param>
        /// <returns>值的结果对象</returns>
        private object ConvertValue(string result, string enumStr)
        {
            // Only 1 (Visibility) and 2 (bool) produce a value, and other numbers return null.
            // Non-numeric text makes int.Parse throw. For type 1, any result other than
            // "collapsed", including "hidden", gives Visible. For type 2, text other than "true"
            // or "false" throws FormatException.
            ConvertResult enumName = (ConvertResult)int.Parse(enumStr);
            if (enumName == ConvertResult.显示类型)
            {
                return result.Equals("collapsed") ? Visibility.Collapsed : Visibility.Visible;
            }
            else if (enumName == ConvertResult.布尔类型)
            {
                return System.Convert.ToBoolean(result);
            }

            return null;
        }
    }
}
