/*
 * A Button that carries several sets of bindable values as dependency properties: a plain image
 * and info text, an edit and a delete command, and the normal and mouse-over images, image size
 * and text brushes. The class adds no behaviour of its own. Every value is only stored through
 * GetValue and SetValue, so whatever reads them must be a style, a template or a binding. Each
 * property defaults to null except the two image sizes, which default to NaN.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Evtavo.ViPlex.Express.Views.Controls
{
    public class ImageButton : Button
    {

        /// <summary>
        /// Holds an ImageSource, not a path string, whatever the name suggests; it defaults to
        /// null.
        /// </summary>
        public static readonly DependencyProperty ImagePathProperty = DependencyProperty.Register("ImagePath",
            typeof(ImageSource), typeof(ImageButton), new PropertyMetadata(null));

        public ImageSource ImagePath
        {
            get { return (ImageSource)GetValue(ImagePathProperty); }
            set { SetValue(ImagePathProperty, value); }
        }



        /// <summary>
        /// Free text kept on the button; the class never reads it.
        /// </summary>
        public static readonly DependencyProperty InfoStrProperty = DependencyProperty.Register("InfoStr",
                    typeof(string), typeof(ImageButton), new PropertyMetadata(null));

        public string InfoStr
        {
            get { return (string)GetValue(InfoStrProperty); }
            set { SetValue(InfoStrProperty, value); }
        }




        /// <summary>
        /// The command is only stored here; the button never executes it, and its own Click still
        /// goes through the inherited Button.Command.
        /// </summary>
        public static readonly DependencyProperty EditCommandProperty = DependencyProperty.Register("EditCommand",
                   typeof(ICommand), typeof(ImageButton), new PropertyMetadata(null));

        public ICommand EditCommand
        {
            get { return (ICommand)GetValue(EditCommandProperty); }
            set { SetValue(EditCommandProperty, value); }
        }



        /// <summary>
        /// Stored like EditCommand and likewise never invoked by this class.
        /// </summary>
        public static readonly DependencyProperty DeleteCommandProperty = DependencyProperty.Register("DeleteCommand",
                  typeof(ICommand), typeof(ImageButton), new PropertyMetadata(null));

        public ICommand DeleteCommand
        {
            get { return (ICommand)GetValue(DeleteCommandProperty); }
            set { SetValue(DeleteCommandProperty, value); }
        }


        // The image, its size and the text colours of the window buttons (close, minimise) that
        // the theme's ImageButton style draws.
        public static readonly DependencyProperty ImageProperty = DependencyProperty.Register("Image",
            typeof(ImageSource), typeof(ImageButton), new PropertyMetadata(null));

        public ImageSource Image
        {
            get { return (ImageSource)GetValue(ImageProperty); }
            set { SetValue(ImageProperty, value); }
        }

        public static readonly DependencyProperty MouseOverImageProperty = DependencyProperty.Register("MouseOverImage",
            typeof(ImageSource), typeof(ImageButton), new PropertyMetadata(null));

        public ImageSource MouseOverImage
        {
            get { return (ImageSource)GetValue(MouseOverImageProperty); }
            set { SetValue(MouseOverImageProperty, value); }
        }

        /// <summary>
        /// NaN is the WPF value for an unset, automatic size, so a template that binds an element's
        /// Width to this leaves that element sized by its content until a number is given.
        /// </summary>
        public static readonly DependencyProperty ImageWidthProperty = DependencyProperty.Register("ImageWidth",
            typeof(double), typeof(ImageButton), new PropertyMetadata(double.NaN));

        public double ImageWidth
        {
            get { return (double)GetValue(ImageWidthProperty); }
            set { SetValue(ImageWidthProperty, value); }
        }

        /// <summary>
        /// Defaults to NaN for the same reason as ImageWidth, so height stays automatic until set.
        /// </summary>
        public static readonly DependencyProperty ImageHeightProperty = DependencyProperty.Register("ImageHeight",
            typeof(double), typeof(ImageButton), new PropertyMetadata(double.NaN));

        public double ImageHeight
        {
            get { return (double)GetValue(ImageHeightProperty); }
            set { SetValue(ImageHeightProperty, value); }
        }

        /// <summary>
        /// Brushes are stored as given; the class does not switch between the normal and mouse-over
        /// brush itself.
        /// </summary>
        public static readonly DependencyProperty NormalForeGroundProperty = DependencyProperty.Register("NormalForeGround",
            typeof(Brush), typeof(ImageButton), new PropertyMetadata(null));

        public Brush NormalForeGround
        {
            get { return (Brush)GetValue(NormalForeGroundProperty); }
            set { SetValue(NormalForeGroundProperty, value); }
        }

        public static readonly DependencyProperty MouseOverForeGroundProperty = DependencyProperty.Register("MouseOverForeGround",
            typeof(Brush), typeof(ImageButton), new PropertyMetadata(null));

        public Brush MouseOverForeGround
        {
            get { return (Brush)GetValue(MouseOverForeGroundProperty); }
            set { SetValue(MouseOverForeGroundProperty, value); }
        }
    }
}
