using System.Collections.Generic;

namespace Evtavo.Platform.Global
{
    /// <summary>
    /// One settings file: {"Items":[{"ItemNameKey":…,"ItemValue":…}]}. The typed constructor
    /// reads the file of that type from disk; the plain one starts empty.
    /// </summary>
    public class ConfigFile
    {
        public List<ConfigFileItem> Items { get; set; } = new List<ConfigFileItem>();

        public ConfigFile()
        {
        }

        public ConfigFile(ConfigFileType type)
        {
            Items = ConfigFileManager.ReadFile(ConfigFileManager.GetFilePath((int)type)).Items;
        }
    }
}
