// Stand-ins for WPF types that 022's models hold (WidgetData, the widget metadata): the types and the metadata's starting values, so the models load under Mono.
namespace System.Windows
{
    public struct FontStyle
    {
    }

    public struct FontWeight
    {
    }

    // The values the widget metadata starts with and takes from its stored font style (WeatherMediaInfo, RealTimeMediaInfo).
    public static class FontStyles
    {
        public static FontStyle Normal => default(FontStyle);
        public static FontStyle Oblique => default(FontStyle);
    }

    public static class FontWeights
    {
        public static FontWeight Normal => default(FontWeight);
        public static FontWeight Bold => default(FontWeight);
    }
}

namespace System.Windows.Media
{
    public class FontFamily
    {
    }

    public abstract class ImageSource
    {
    }

    public class ImageBrush
    {
    }
}

namespace System.Windows.Media.Imaging
{
    public abstract class BitmapSource : System.Windows.Media.ImageSource
    {
    }
}
