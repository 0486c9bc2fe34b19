/*
 * Parses number strings that use "." as the decimal point, whatever the current culture's
 * separator is.
 */
using System;

namespace Evtavo.Platform.Global
{
    /// <summary>
    /// 自定义的转换类，目前主用于字符串转数字类型时，遇“.”报错问题
    /// </summary>
    public static class CustomConvert
    {
        //遇到点就出错,兼容性做了处理
        public static Double ToDouble(string value)
        {
            // Null, empty or whitespace input gives 0 instead of an exception.
            if (string.IsNullOrWhiteSpace(value))
            {
                return 0;
            }
            else
            {
                // "." is swapped for the culture's separator, so under a culture that uses "," the
                // text "3.5" becomes "3,5" and is read as 3.5. Other text is passed to Convert as
                // is.
                return Convert.ToDouble(value.Replace(@".", System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator));
            }
        }

        public static decimal ToDecimal(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return 0;
            }
            else
            {
                return Convert.ToDecimal(value.Replace(@".", System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator));
            }
        }
    }
}
