using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Evtavo.ViPlex.Express.Views.Controls
{
    /// <summary>
    /// Button with an image, a text and two extra command slots. The template decides where the
    /// edit and delete commands are bound.
    /// </summary>
    public class ImageButton : Button
    {

        public static readonly DependencyProperty ImagePathProperty = DependencyProperty.Register("ImagePath",
            typeof(ImageSource), typeof(ImageButton), new PropertyMetadata(null));

        public ImageSource ImagePath
        {
            get { return (ImageSource)GetValue(ImagePathProperty); }
            set { SetValue(ImagePathProperty, value); }
        }



        public static readonly DependencyProperty InfoStrProperty = DependencyProperty.Register("InfoStr",
                    typeof(string), typeof(ImageButton), new PropertyMetadata(null));

        public string InfoStr
        {
            get { return (string)GetValue(InfoStrProperty); }
            set { SetValue(InfoStrProperty, value); }
        }




        public static readonly DependencyProperty EditCommandProperty = DependencyProperty.Register("EditCommand",
                   typeof(ICommand), typeof(ImageButton), new PropertyMetadata(null));

        public ICommand EditCommand
        {
            get { return (ICommand)GetValue(EditCommandProperty); }
            set { SetValue(EditCommandProperty, value); }
        }



        public static readonly DependencyProperty DeleteCommandProperty = DependencyProperty.Register("DeleteCommand",
                  typeof(ICommand), typeof(ImageButton), new PropertyMetadata(null));

        public ICommand DeleteCommand
        {
            get { return (ICommand)GetValue(DeleteCommandProperty); }
            set { SetValue(DeleteCommandProperty, value); }
        }
    }
}
