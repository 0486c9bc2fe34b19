/*
 * A ToggleButton that stores two image sources as dependency properties, one for the folded-right
 * look and one for the folded-down look, both defaulting to null. Nothing in the class chooses
 * between them by checked state.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace Evtavo.ViPlex.Express.Views.Controls
{
    public class FoldingButton : ToggleButton
    {
        /// <summary>
        /// Despite the "Path" in its registered name, the property holds an ImageSource rather than
        /// a file path string.
        /// </summary>
        public static readonly DependencyProperty FoldRightImagePathProperty = DependencyProperty.Register("FoldRightImagePath",
                     typeof(ImageSource), typeof(FoldingButton), new PropertyMetadata(null));

        public ImageSource FoldRightImagePath
        {
            get { return (ImageSource)GetValue(FoldRightImagePathProperty); }
            set { SetValue(FoldRightImagePathProperty, value); }
        }

        public static readonly DependencyProperty FoldDownImagePathProperty = DependencyProperty.Register("FoldDownImagePath",
                     typeof(ImageSource), typeof(FoldingButton), new PropertyMetadata(null));

        public ImageSource FoldDownImagePath
        {
            get { return (ImageSource)GetValue(FoldDownImagePathProperty); }
            set { SetValue(FoldDownImagePathProperty, value); }
        }
    }
}
