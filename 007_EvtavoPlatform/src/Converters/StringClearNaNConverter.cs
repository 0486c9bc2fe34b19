using System;
using System.Windows.Data;

namespace Evtavo.Platform.Converters
{
	/// <summary> 转换器类 </summary>
    public class StringClearNaNConverter : IValueConverter
    {
        /// <summary>
        /// Per instance, so each instance of this converter keeps its own remembered value.
        /// </summary>
        private string _origin;

        /// <summary>转换 </summary>
        /// <param name="value">转换值</param>
        /// <param name="targetType">目标类型</param>
        /// <param name="parameter">参数</param>
        /// <param name="culture">区域文化</param>
        /// <returns>转换后Object类型的返回值</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var item = value as string;
            // A "NaN" string shows the last non-NaN string seen by this instance instead; if none
            // has been seen yet, null is returned.
            if (item == "NaN")
            {
                return _origin;
            }

            _origin = item;
            return item;
        }

        /// <summary>转换相反的动作</summary>
        /// <param name="value">值</param>
        /// <param name="targetType">类型</param>
        /// <param name="parameter">参数</param>
        /// <param name="culture">区域文化</param>
        /// <returns>转换后Object类型的返回值</returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value.ToString();
        }
    }
}
