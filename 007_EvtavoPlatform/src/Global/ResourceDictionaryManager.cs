using System.Collections;
using System.Runtime.CompilerServices;

namespace Evtavo.Platform.Global
{
    /// <summary>
    /// Looks up the application's resources (the language texts, styles, brushes) by key, in the
    /// application's dictionary and its merged dictionaries, or in the dictionary given.
    /// </summary>
    public static class ResourceDictionaryManager
    {
        /// <summary>The text under the key; an absent key gives the key itself.</summary>
        public static string GetResource(string key, IDictionary resources = null)
        {
            object value = GetResourceObj(key, resources);
            return value == null ? key : value.ToString();
        }

        public static T GetResource<T>(string key)
        {
            return GetResourceObj(key) is T value ? value : default(T);
        }

        public static object GetResourceObj(string key, IDictionary resources = null)
        {
            resources = resources ?? ApplicationResources();
            return resources == null || key == null ? null : resources[key];
        }

        /// <summary>Kept apart so that lookups in a given dictionary run without WPF loaded.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static IDictionary ApplicationResources()
        {
            return System.Windows.Application.Current?.Resources;
        }
    }
}
