// Stand-in for WPF's Application under Mono: no WPF application runs there, so Current is null, as in WPF before an App has started.
namespace System.Windows
{
    public class Application
    {
        public static Application Current => null;
    }
}
