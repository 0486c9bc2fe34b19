/*
 * Shows a collection of font names as only its last name, and wraps an edited name back into a new
 * one-item collection. A null value displays as an empty string.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Data;

namespace Evtavo.Platform.Converters
{
	/// <summary>字体与字体名称转换类 </summary>
    public class FontToFontFamilyConverter : IValueConverter
    {
        /// <summary>转化姓名成为家族字体 </summary>
        /// <param name="value">转换值</param>
        /// <param name="targetType">目标类型</param>
        /// <param name="parameter">参数</param>
        /// <param name="culture">区域文化</param>
        /// <returns>姓名字符串</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return "";
            }

            ObservableCollection<string> fonts = (ObservableCollection<string>)value;
            // An empty collection makes the index -1, which throws. A value that is not an
            // ObservableCollection<string> fails the cast.
            string fontName = fonts[fonts.Count() - 1];
            return fontName;
        }

        /// <summary>转换相反的动作</summary>
        /// <param name="value">值</param>
        /// <param name="targetType">类型</param>
        /// <param name="parameter">参数</param>
        /// <param name="culture">区域文化</param>
        /// <returns>转换后Object类型的返回值</returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            ObservableCollection<string> fonts = new ObservableCollection<string>();

            string tempfontName = (string)value;
            // Any other names in the source collection are lost on the way back, and a null value
            // becomes a single null entry.
            fonts.Add(tempfontName);
            return fonts;          
        }
    }
}
