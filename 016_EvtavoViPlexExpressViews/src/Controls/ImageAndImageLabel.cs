/*
 * Declares a WPF control with no logic of its own that only exposes values through dependency
 * properties: an image source, plus text and image values for an upper, middle and bottom area,
 * where the bottom text is a list of strings. Whatever template is applied to the control reads
 * these values by binding, and the class runs no callbacks when any of them change.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Evtavo.ViPlex.Express.Views.Controls
{
    /// <summary>
    /// Adds nothing beyond property registrations, so how the control looks comes entirely from the
    /// template that Control applies.
    /// </summary>
    public class ImageAndImageLabel : Control
    {
        #region Dependency Property

        /// <summary>
        /// The registered name must stay equal to the wrapper name, because XAML and bindings find
        /// the property by that string. Its default value is null.
        /// </summary>
        public static readonly DependencyProperty ImagePathProperty = DependencyProperty.Register("ImagePath", typeof(ImageSource), typeof(ImageAndImageLabel), new PropertyMetadata(null));
        public ImageSource ImagePath
        {
            // Bindings and styles call GetValue and SetValue directly, bypassing this wrapper, so
            // any logic added to the getter or setter would be skipped.
            get { return (ImageSource)GetValue(ImagePathProperty); }
            set { SetValue(ImagePathProperty, value); }
        }

        /// <summary>
        /// 内容上
        /// </summary>
        public static readonly DependencyProperty contentUp = DependencyProperty.Register("ContentUp", typeof(string), typeof(ImageAndImageLabel), new PropertyMetadata(null)); 
        /// <summary>
        /// The field is spelled contentUp, but XAML uses the registered name "ContentUp".
        /// </summary>
        public string ContentUp
        {
            get { return (string)GetValue(contentUp); }
            set { SetValue(contentUp, value); }
        }
        /// <summary>
        /// 内容中间
        /// </summary>
        public static readonly DependencyProperty contentMiddle = DependencyProperty.Register("ContentMiddle", typeof(string), typeof(ImageAndImageLabel), new PropertyMetadata(null)); 
        public string ContentMiddle
        {
            get { return (string)GetValue(contentMiddle); }
            set { SetValue(contentMiddle, value); }
        }
        /// <summary>
        /// 内容中间
        /// </summary>
        public static readonly DependencyProperty ImagePathMiddleProperty = DependencyProperty.Register("ImagePathMiddle", typeof(ImageSource), typeof(ImageAndImageLabel), new PropertyMetadata(null));
        public ImageSource ImagePathMiddle
        {
            get { return (ImageSource)GetValue(ImagePathMiddleProperty); }
            set { SetValue(ImagePathMiddleProperty, value); }
        }
        /// <summary>
        /// 内容BOTTOM
        /// </summary>
        public static readonly DependencyProperty contentBottom = DependencyProperty.Register("ContentBottom", typeof(List<string>), typeof(ImageAndImageLabel), new PropertyMetadata(null));
        /// <summary>
        /// Because this is a List&lt;string&gt;, adding or removing items in the same list raises
        /// no property change. Only assigning a different list instance notifies bindings.
        /// </summary>
        public List<string> ContentBottom
        {
            get { return (List<string>)GetValue(contentBottom); }
            set { SetValue(contentBottom, value); }
        }
        /// <summary>
        /// 内容BOTTOM
        /// </summary>
        public static readonly DependencyProperty ImagePathBottomProperty = DependencyProperty.Register("ImagePathBottom", typeof(ImageSource), typeof(ImageAndImageLabel), new PropertyMetadata(null));
        public ImageSource ImagePathBottom
        {
            get { return (ImageSource)GetValue(ImagePathBottomProperty); }
            set { SetValue(ImagePathBottomProperty, value); }
        }

        #endregion Dependency Property
    }
}
