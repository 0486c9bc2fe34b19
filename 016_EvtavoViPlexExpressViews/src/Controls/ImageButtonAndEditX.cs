/*
 * Extends Button with two extra commands and an image source, all as dependency properties that
 * default to null. The class never runs XCommand or EditCommand itself, so a template must bind
 * them to inner elements for them to take effect. The Command inherited from Button stays separate
 * from both.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Evtavo.ViPlex.Express.Views.Controls
{
    /// <summary>
    /// 左侧为图标按钮，右侧放置1个编辑按钮和一个X按钮
    /// </summary>
    public class ImageButtonAndEditX : Button
    {
        

        #region Dependency Property

        /// <summary>
        /// While this is null, an element bound to it has no command to run.
        /// </summary>
        public static readonly DependencyProperty XCommandProperty = DependencyProperty.Register("XCommand", typeof(ICommand), typeof(ImageButtonAndEditX), new PropertyMetadata(null));
        public ICommand XCommand
        {
            get { return (ICommand)GetValue(XCommandProperty); }
            set { SetValue(XCommandProperty, value); }
        }
        public static readonly DependencyProperty EditCommandProperty = DependencyProperty.Register("EditCommand", typeof(ICommand), typeof(ImageButtonAndEditX), new PropertyMetadata(null));
        public ICommand EditCommand
        {
            get { return (ICommand)GetValue(EditCommandProperty); }
            set { SetValue(EditCommandProperty, value); }
        }

        /// <summary>
        /// Registered on this type, so it is a separate property from the ImagePath properties of
        /// the other controls, even though the name is the same.
        /// </summary>
        public static readonly DependencyProperty ImagePathProperty = DependencyProperty.Register("ImagePath", typeof(ImageSource), typeof(ImageButtonAndEditX), new PropertyMetadata(null));
        public ImageSource ImagePath
        {
            get { return (ImageSource)GetValue(ImagePathProperty); }
            set { SetValue(ImagePathProperty, value); }
        }

        #endregion Dependency Property
    }
}
