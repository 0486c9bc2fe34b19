/*
 * Writes the player's localized window texts to a JSON file and tells the VPLAYER agent to reload
 * them. UpdateVplayerMultilingual builds three key/value items from the current resource
 * dictionary, serializes them, saves the file, then calls UpdateLanguage once per key. All of this
 * runs inside one lock, so concurrent calls do not interleave the write and the reloads.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using Newtonsoft.Json;
using Evtavo.Platform.Enums;
using Evtavo.Platform.Global;
using Evtavo.Play;

namespace Evtavo.Platform.BLL.StandAlone
{
    public class VplayerMultilingualHelper
    {
        private static VplayerMultilingualHelper _instance = null;

        private VplayerMultilingualHelper()
        {
        }

        /// <summary>
        /// Instance-level lock; it serializes calls made through the shared instance that
        /// GetInstance returns.
        /// </summary>
        private object lock111 = new object();

        private static string FilePath { get; set; } =
            System.IO.Path.Combine(ConfigFileManager.ConfigPath, "VplayerMultilingual");

        public static VplayerMultilingualHelper GetInstance()
        {
            if (_instance == null)
            {
                _instance = new VplayerMultilingualHelper();
            }

            return _instance;
        }

        public void UpdateVplayerMultilingual()
        {
            lock (lock111)
            {
                try
                {
                    ConfigFile t = new ConfigFile()
                    {
                        Items = new List<ConfigFileItem>()
                        {
                            new ConfigFileItem()
                            {
                                // The ItemNameKey strings must match the keys passed to
                                // UpdateLanguage below; if only one side is renamed, the agent is
                                // asked for a key the file does not contain.
                                ItemNameKey = "PreviewWindowTitle",
                                ItemValue = ResourceDictionaryManager.GetResource("PreviewWindow")
                            },
                            new ConfigFileItem()
                            {
                                ItemNameKey = "MonitorWindowTitle",
                                ItemValue = ResourceDictionaryManager.GetResource("Monitor")
                            },
                            new ConfigFileItem()
                            {
                                ItemNameKey = "Vplayer_HideWindow",
                                ItemValue = ResourceDictionaryManager.GetResource("Vplayer_HideWindow")
                            }
                        }
                    };

                    string json = Newtonsoft.Json.JsonConvert.SerializeObject(t);
                    FileManager.WriteToFilePathNoEx(ConfigFileManager.VplayerMultilingualFile, json);
                    // The file must be written before these calls, because each call points the
                    // agent at that file path and a key inside it.
                    PlayFactory.getAgent(EnPlayType.VPLAYER)
                        .UpdateLanguage(ConfigFileManager.VplayerMultilingualFile, "PreviewWindowTitle");
                    PlayFactory.getAgent(EnPlayType.VPLAYER)
                        .UpdateLanguage(ConfigFileManager.VplayerMultilingualFile, "MonitorWindowTitle");
                    PlayFactory.getAgent(EnPlayType.VPLAYER).UpdateLanguage(ConfigFileManager.VplayerMultilingualFile,
                        "Vplayer_HideWindow");
                }
                catch (Exception e)
                {
                    // Any exception, whether from resources, serialization, the write or an agent
                    // call, skips the remaining steps and reports nothing to the caller.
                    return;
                }
            }
        }
    }
}
