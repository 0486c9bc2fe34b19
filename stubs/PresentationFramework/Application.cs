// Stand-in for WPF's Application under Mono: no application runs here, so Current is null and a text that
// ResourceDictionaryManager looks up reads as its key (022's widget models, 003's week schedule, the new-program dialog).
namespace System.Windows
{
    public class Application
    {
        public static Application Current => null;

        public ResourceDictionary Resources => null;
    }

    public class ResourceDictionary : System.Collections.Hashtable
    {
    }
}
