using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Evtavo.Platform.Configs;

namespace Evtavo.Platform.Global
{
    /// <summary>
    /// The program's key/value settings, one JSON file (see ConfigFile) per selector: 0 user settings,
    /// 1 system info (title, version, OEM), 2 websocket, 3 and 4 V mode and its player (one file), 5 new-function
    /// tips, 6 PC info, 7 temporary values, 8 the defaults shipped with the program. A file is read once
    /// and kept; every write goes to disk at once. An absent key reads as null.
    /// </summary>
    public static class ConfigFileManager
    {
        /// <summary>
        /// These values are GetFilePath selectors: 0 user settings, 1 system info, 5 new-function
        /// tips.
        /// </summary>
        public enum UserConfigType
        {
            EnumSetting = 0,
            EnumSystemInfo = 1,
            EnumNewFunTip = 5
        }

        public enum ConfigType
        {
            /// <summary>
            /// Selector 3 shares VModeConfigFile with selector 4.
            /// </summary>
            VMode = 3
        }

        /// <summary>
        /// One lock guards the cache and every read and write. Load and Save are only called while
        /// it is held.
        /// </summary>
        private static readonly object _lock = new object();
        /// <summary>
        /// The cache is keyed by path, so selectors 3 and 4 share one cached file.
        /// </summary>
        private static readonly Dictionary<string, ConfigFile> _files = new Dictionary<string, ConfigFile>();

        /// <summary>The program's folder.</summary>
        public static string AppWorkPath { get; }
        /// <summary>The user's data folder: settings, DB.SQLite, media and work files.</summary>
        public static string ConfigPath { get; }
        public static string DefaultConfigFilePath { get; }
        public static string LogConfigPath { get; }
        public static string ThemesPath { get; }
        public static string SelfTestPdf { get; }
        public static string BorderImageFilePath { get; }
        public static string PlaceholderPicturePath { get; }
        public static string PlaceholderGIFPath { get; }
        public static string PlaceholderHtml { get; }
        public static string PlaceholderHDMI { get; }
        public static string PlaceholderSteamMediaPath { get; }
        public static string VideoEmptyPath { get; }
        public static string OfficeEmptyPath { get; }
        public static string LogFilePath { get; }
        public static string TempFilePath { get; }
        public static string TmpFilePath { get; }
        public static string ThumbPath { get; }
        public static string VideoConvertPath { get; }
        public static string TextImagePath { get; }
        public static string ColorfulTextImagePath { get; }
        public static string ScenePageThumbnailPicPath { get; }
        public static string BootAnimationPath { get; }
        public static string VModeConfigFile { get; }
        public static string VplayerMultilingualFile { get; }

        /// <summary>Kept in memory only.</summary>
        public static SFConfigs SFConfigs { get; } = new SFConfigs();
        public static SrcValueOfWeather SrcValueOfWeather { get; } = new SrcValueOfWeather();
        public static MediaDateConfigFile MediaDateConfigFile { get; } = new MediaDateConfigFile();
        public static SupportedFunctionConfig SupportedFunctionConfig { get; } = new SupportedFunctionConfig();

        static ConfigFileManager()
        {
            // AppWorkPath never ends with a separator.
            AppWorkPath = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('\\', '/');
            // The user's data lives under the local application data folder, in
            // ViPlexExpress\Config.
            ConfigPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ViPlexExpress", "Config");
            DefaultConfigFilePath = Path.Combine(AppWorkPath, "File", "ConfigFile");
            LogConfigPath = Path.Combine(DefaultConfigFilePath, "NLog.config");
            ThemesPath = Path.Combine(AppWorkPath, "Themes");
            SelfTestPdf = Path.Combine(AppWorkPath, "File", "SelfTest");
            BorderImageFilePath = Path.Combine(AppWorkPath, "File", "Border");
            string image = Path.Combine(AppWorkPath, "File", "Image");
            PlaceholderPicturePath = Path.Combine(image, "Placeholder.png");
            PlaceholderGIFPath = Path.Combine(image, "PlaceholderGIF.gif");
            PlaceholderHtml = Path.Combine(image, "PlaceholderHtml.png");
            PlaceholderHDMI = Path.Combine(image, "PlaceholderHDMI.png");
            PlaceholderSteamMediaPath = Path.Combine(image, "PlaceholderStreamMedia.png");
            VideoEmptyPath = Path.Combine(image, "VideoEmpty.png");
            OfficeEmptyPath = Path.Combine(image, "OfficeEmpty.png");
            LogFilePath = Path.Combine(ConfigPath, "Log");
            TempFilePath = Path.Combine(ConfigPath, "Temp");
            TmpFilePath = Path.Combine(ConfigPath, "Tmp");
            ThumbPath = Path.Combine(ConfigPath, "Thumb");
            VideoConvertPath = Path.Combine(ConfigPath, "VideoConvert");
            TextImagePath = Path.Combine(ConfigPath, "TextImage");
            ColorfulTextImagePath = Path.Combine(ConfigPath, "ColorfulTextImage");
            ScenePageThumbnailPicPath = Path.Combine(ConfigPath, "ScenePageThumbnail");
            BootAnimationPath = Path.Combine(ConfigPath, "BootAnimation");
            VModeConfigFile = Path.Combine(ConfigPath, "VModeConfig.json");
            VplayerMultilingualFile = Path.Combine(ConfigPath, "VplayerMultilingual.json");
            // Folder creation errors are swallowed because an exception thrown from a static
            // constructor would make the whole class unusable with a TypeInitializationException.
            try
            {
                foreach (var dir in new[] { ConfigPath, LogFilePath, TempFilePath, TmpFilePath, ThumbPath, VideoConvertPath, TextImagePath,
                    ColorfulTextImagePath, ScenePageThumbnailPicPath, BootAnimationPath, Path.Combine(ConfigPath, "Media"), Path.Combine(ConfigPath, "Websocket") })
                {
                    Directory.CreateDirectory(dir);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Selectors without their own case map to Config&lt;type&gt;.json in ConfigPath, e.g. 7
        /// gives Config7.json.
        /// </summary>
        internal static string GetFilePath(int type)
        {
            switch (type)
            {
                case 0: return Path.Combine(ConfigPath, "ViPlexExpressConfig.json");
                // System info (1) and the shipped defaults (8) live in the program folder, not in
                // the user's folder.
                case 1: return Path.Combine(DefaultConfigFilePath, "SystemInfo.json");
                case 2: return Path.Combine(ConfigPath, "Websocket", "WebsocketConfig.json");
                case 3:
                case 4: return VModeConfigFile;
                case 5: return Path.Combine(ConfigPath, "NewFunTip.json");
                case 6: return Path.Combine(ConfigPath, "PCInfo.json");
                case 8: return Path.Combine(DefaultConfigFilePath, "ViPlexExpressConfig.json");
                default: return Path.Combine(ConfigPath, "Config" + type + ".json");
            }
        }

        internal static ConfigFile ReadFile(string path)
        {
            // When ObjectFromFile gives null an empty file is used, and null Items becomes an
            // empty list, so callers never check Items for null.
            ConfigFile file = FileManager.ObjectFromFile<ConfigFile>(path) ?? new ConfigFile();
            file.Items = file.Items ?? new List<ConfigFileItem>();
            return file;
        }

        /// <summary>The user's settings, websocket and V-mode settings start from the shipped ones (the same name in
        /// DefaultConfigFilePath) until the user's file exists.</summary>
        private static ConfigFile Load(int type)
        {
            string path = GetFilePath(type);
            if (!_files.TryGetValue(path, out ConfigFile file))
            {
                // Only 0, 2 and the V-mode file fall back to the shipped copy, and only while the
                // user's file is absent. Save always writes to the user's path, so the first write
                // creates the user's file from the shipped values plus the change.
                file = ReadFile((type == 0 || type == 2 || path == VModeConfigFile) && !File.Exists(path) ? Path.Combine(DefaultConfigFilePath, Path.GetFileName(path)) : path);
                // The personal folder (database, media) is the user's config folder unless set.
                if (type == 0 && !file.Items.Any(i => i.ItemNameKey == "PersonalFolder"))
                {
                    // PersonalFolder is added in memory only; it reaches disk with the next save
                    // of selector 0.
                    file.Items.Add(new ConfigFileItem { ItemNameKey = "PersonalFolder", ItemValue = ConfigPath });
                }
                // A file stays cached for the life of the process; later changes made to it on
                // disk are not seen.
                _files[path] = file;
            }
            return file;
        }

        private static void Save(int type, ConfigFile file)
        {
            string path = GetFilePath(type);
            // The folder is created again in case it was removed after start-up or failed to be
            // created then.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            // The whole file is rewritten on every set.
            File.WriteAllText(path, Newtonsoft.Json.JsonConvert.SerializeObject(file, Newtonsoft.Json.Formatting.Indented));
        }

        public static string GetValueByKey(string key, int type = 0)
        {
            lock (_lock)
            {
                // With duplicate keys the first match wins.
                return Load(type).Items.FirstOrDefault(i => i.ItemNameKey == key)?.ItemValue;
            }
        }

        /// <summary>
        /// These overloads cast the enum to a selector, so enum values must follow the GetFilePath
        /// numbering.
        /// </summary>
        public static string GetValueByKey(string key, ConfigFileType type) => GetValueByKey(key, (int)type);
        public static string GetValueByKey(string key, ConfigType type) => GetValueByKey(key, (int)type);
        public static string GetValueByKey(string key, ProfileType type) => GetValueByKey(key, (int)type);
        public static string GetValueByKey(string key, ConfigFileLocationEnum type) => GetValueByKey(key, (int)type);

        /// <summary>Sets the key's value, adding the key when the file lacks it.</summary>
        public static void SetKeyAndValue(string key, string value, int type = 0)
        {
            lock (_lock)
            {
                ConfigFile file = Load(type);
                ConfigFileItem item = file.Items.FirstOrDefault(i => i.ItemNameKey == key);
                if (item == null)
                {
                    file.Items.Add(new ConfigFileItem { ItemNameKey = key, ItemValue = value });
                }
                else
                {
                    item.ItemValue = value;
                }
                Save(type, file);
            }
        }

        public static void SetKeyAndValue(string key, string value, ConfigFileType type) => SetKeyAndValue(key, value, (int)type);
        public static void SetKeyAndValue(string key, string value, ConfigType type) => SetKeyAndValue(key, value, (int)type);
        public static void SetKeyAndValue(string key, string value, ProfileType type) => SetKeyAndValue(key, value, (int)type);
        public static void SetKeyAndValue(string key, string value, ConfigFileLocationEnum type) => SetKeyAndValue(key, value, (int)type);

        public static void AddValueAndKey(string key, string value, int type = 0) => SetKeyAndValue(key, value, type);

        /// <summary>Reads a user setting; an absent key is written with the default, which is returned.</summary>
        public static string GetAndCreateValueByKey(string key, string defaultValue)
        {
            // lock is re-entrant on the same thread, so the nested GetValueByKey and
            // SetKeyAndValue calls do not deadlock. Holding it makes the read and the write one
            // step for other threads.
            lock (_lock)
            {
                string value = GetValueByKey(key);
                // Only an absent key takes the default; a stored empty string is returned as it
                // is.
                if (value == null)
                {
                    SetKeyAndValue(key, defaultValue);
                    value = defaultValue;
                }
                return value;
            }
        }

        /// <summary>The Chinese title of the system info ("ZHTitle", as "ENUrl" is the English address), else its title.</summary>
        public static string GetTitleZH()
        {
            // Title is used only when ZHTitle is absent, not when it is empty.
            return GetValueByKey("ZHTitle", (int)UserConfigType.EnumSystemInfo) ?? GetValueByKey("Title", (int)UserConfigType.EnumSystemInfo);
        }

        public static bool CheckConfigFileExist(ConfigType type)
        {
            // Only the user's file counts here; the shipped default is not checked.
            return File.Exists(GetFilePath((int)type));
        }

        /// <summary>Writes the V-mode file from the shipped one (or empty); an existing file is kept unless isCover.</summary>
        public static void CreateVModeConfig(bool isCover)
        {
            lock (_lock)
            {
                int type = (int)ConfigType.VMode;
                // Without isCover an existing user file is left as it is.
                if (!isCover && File.Exists(GetFilePath(type)))
                {
                    return;
                }
                // When the shipped file is missing an empty file is written.
                ConfigFile file = ReadFile(Path.Combine(DefaultConfigFilePath, Path.GetFileName(VModeConfigFile)));
                // The cache is replaced as well, so later reads see the new contents instead of
                // the old cached file.
                _files[VModeConfigFile] = file;
                Save(type, file);
            }
        }

        /// <summary>Copies a file into the user's data folder under its own name.</summary>
        public static void CopyFile(string sourceFile)
        {
            FileManager.CopyFile(sourceFile, Path.Combine(ConfigPath, Path.GetFileName(sourceFile)));
        }

        /// <summary>
        /// Brings the user's settings up to the given file: keys the user lacks are added with its values,
        /// and its ConfigFileVersion is taken over; the user's other values stay.
        /// </summary>
        public static void CompareConfigFile(ConfigFileType type)
        {
            lock (_lock)
            {
                // The source is read from disk each time and not cached.
                ConfigFile source = ReadFile(GetFilePath((int)type));
                ConfigFile user = Load(0);
                foreach (ConfigFileItem item in source.Items)
                {
                    ConfigFileItem own = user.Items.FirstOrDefault(i => i.ItemNameKey == item.ItemNameKey);
                    if (own == null)
                    {
                        // A new item is added, so the user's file shares no item objects with the
                        // source.
                        user.Items.Add(new ConfigFileItem { ItemNameKey = item.ItemNameKey, ItemValue = item.ItemValue });
                    }
                    else if (item.ItemNameKey == "ConfigFileVersion")
                    {
                        own.ItemValue = item.ItemValue;
                    }
                }
                // The user's file is saved even when nothing changed.
                Save(0, user);
            }
        }
    }
}
