// Stand-ins for WPF types that 022's models hold (WidgetData, the widget metadata): the types only, so the models load under Mono.
namespace System.Windows
{
    public struct FontStyle
    {
    }

    public struct FontWeight
    {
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
