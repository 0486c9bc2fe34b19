using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace Evtavo.ViPlex.Express.Views.Controls
{
    /// <summary>
    /// The GIF widget on the playlist canvas. Source is the GIF's file path (the widget's
    /// originalDataSource); an AnimatedGIF inside plays it, stretched to the widget's size.
    /// </summary>
    public class GifImage : ContentControl
    {
        public GifImage()
        {
            AnimatedGIF gif = new AnimatedGIF() { Stretch = Stretch.Fill };
            gif.SetBinding(AnimatedGIF.GIFSourceProperty, new Binding("Source") { Source = this });
            Content = gif;
        }

        public string Source
        {
            get { return (string)GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }

        public static readonly DependencyProperty SourceProperty =
            DependencyProperty.Register("Source", typeof(string), typeof(GifImage), new PropertyMetadata(null));
    }
}
