/*
 * A Button that shows a rotating image while something loads. It exposes IsLoading and ImageSource
 * as dependency properties and, once its template is applied, centres the template image's
 * rotation on the button. The class only stores IsLoading and never reacts to it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
namespace Evtavo.ViPlex.Express.Views.Controls
{
    /// <summary>
    /// 继承自Button的一个转轮提示类+
    /// </summary>
    public class LoadingButton : System.Windows.Controls.Button
    {
        /// <summary>
        /// The template part named "Img"; it stays null when the template has no such element.
        /// </summary>
        Image img;

        public bool IsLoading
        {
            get { return (bool)GetValue(IsLoadingProperty); }
            set { SetValue(IsLoadingProperty, value); }
        }

        public ImageSource ImageSource
        {
            get { return (ImageSource)GetValue(ImageSourceProperty); }
            set { SetValue(ImageSourceProperty, value); }
        }

        /// <summary>
        /// Runs after the template is applied, so "Img" can be found. The template's Img element
        /// must have a RotateTransform as its RenderTransform, or the cast throws. Both centre
        /// coordinates come from half of Width, which puts the pivot at the middle only for a
        /// square button; for example, Width 40 gives a pivot at (20, 20).
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            img = (Image)GetTemplateChild("Img");
            if (img != null)
            {
                double margin = this.Width / 2;
                RotateTransform rt = (RotateTransform)img.RenderTransform;
                rt.CenterX = margin;
                rt.CenterY = margin;
            }
        }

        /// <summary>
        /// Defaults to false; any spin animation tied to it lives outside this class.
        /// </summary>
        public static readonly DependencyProperty IsLoadingProperty = DependencyProperty.Register("IsLoading",
            typeof(bool), typeof(LoadingButton), new PropertyMetadata(false));
        public static readonly DependencyProperty ImageSourceProperty = DependencyProperty.Register("ImageSource",
    typeof(ImageSource), typeof(LoadingButton), new PropertyMetadata(null));
    }
}
