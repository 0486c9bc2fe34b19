/*
 * Declares a WPF control that holds an upper text, a bottom text and an image source as dependency
 * properties, all null by default, and has no code of its own. The control's template shows these
 * values through bindings.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Evtavo.ViPlex.Express.Views.Controls
{
    public class ImageAndTwoLable : Control
    {
        #region Dependency Property

        /// <summary>
        /// 内容上
        /// </summary>
        public static readonly DependencyProperty contentUp = DependencyProperty.Register("ContentUp", typeof(string), typeof(ImageAndTwoLable), new PropertyMetadata(null)); 
        public string ContentUp
        {
            get { return (string)GetValue(contentUp); }
            set { SetValue(contentUp, value); }
        }
        /// <summary>
        /// 内容文本
        /// </summary>
        public static readonly DependencyProperty contentBottom = DependencyProperty.Register("ContentBottom", typeof(string), typeof(ImageAndTwoLable), new PropertyMetadata(null)); 
        /// <summary>
        /// This is a plain string, unlike the List&lt;string&gt; bottom content of
        /// ImageAndImageLabel, even though both are registered under the same name "ContentBottom".
        /// </summary>
        public string ContentBottom
        {
            get { return (string)GetValue(contentBottom); }
            set { SetValue(contentBottom, value); }
        }

        public static readonly DependencyProperty ImagePathProperty = DependencyProperty.Register("ImagePath", typeof(ImageSource), typeof(ImageAndTwoLable), new PropertyMetadata(null));
        public ImageSource ImagePath
        {
            get { return (ImageSource)GetValue(ImagePathProperty); }
            set { SetValue(ImagePathProperty, value); }
        }
   

      
       

        #endregion Dependency Property
    }
}
