/*
 * A ToggleButton that carries an image and a name in two dependency properties, both null by
 * default and without change callbacks, so setting them only updates what its style binds to them;
 * ticking is the toggle's own IsChecked.
 */
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace Evtavo.ViPlex.Express.Views.Controls
{
    /// <summary>
    /// 节目页缩略图：a page's picture and name that can be ticked (the window that copies a page's schedule to others).
    /// </summary>
    public class ProgramThumbnail : ToggleButton
    {
        /// <summary>
        /// Typed ImageSource despite the name, so a binding must supply an image, not a path
        /// string.
        /// </summary>
        public static readonly DependencyProperty CenterImagePathProperty = DependencyProperty.Register(
            "CenterImagePath", typeof(ImageSource), typeof(ProgramThumbnail), new PropertyMetadata(null));

        public static readonly DependencyProperty ThumbnailNameProperty = DependencyProperty.Register(
            "ThumbnailName", typeof(string), typeof(ProgramThumbnail), new PropertyMetadata(null));

        public ImageSource CenterImagePath
        {
            get { return (ImageSource)GetValue(CenterImagePathProperty); }
            set { SetValue(CenterImagePathProperty, value); }
        }

        public string ThumbnailName
        {
            get { return (string)GetValue(ThumbnailNameProperty); }
            set { SetValue(ThumbnailNameProperty, value); }
        }
    }
}
