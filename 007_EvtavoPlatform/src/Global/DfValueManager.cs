using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace Evtavo.Platform.Global
{
    /// <summary>
    /// Remembers the last values the user gave an object of a type (a border, a fold layout) as the
    /// default for the next one. Changes wait in memory until SaveAllTheDfValue writes them to the
    /// user's DfValue.json; ClearAllTheDfValue drops the unsaved ones.
    /// </summary>
    public static class DfValueManager
    {
        private static readonly object _lock = new object();
        private static readonly Dictionary<string, string> _changed = new Dictionary<string, string>();
        private static Dictionary<string, string> _saved;
        private static readonly JsonSerializerSettings _replace = new JsonSerializerSettings { ObjectCreationHandling = ObjectCreationHandling.Replace };

        private static string FilePath => Path.Combine(ConfigFileManager.ConfigPath, "DfValue.json");

        private static Dictionary<string, string> Saved()
        {
            if (_saved == null)
            {
                _saved = FileManager.ObjectFromFile<Dictionary<string, string>>(FilePath) ?? new Dictionary<string, string>();
            }
            return _saved;
        }

        private static string Find(Type type)
        {
            return _changed.TryGetValue(type.FullName, out string json) || Saved().TryGetValue(type.FullName, out json) ? json : null;
        }

        /// <summary>Fills the object from its type's default; with no default yet, the object becomes it.</summary>
        public static void InitTheDfValue<T>(T obj)
        {
            lock (_lock)
            {
                string json = Find(typeof(T));
                if (json == null)
                {
                    SetTheDfValue(obj);
                }
                else
                {
                    Newtonsoft.Json.JsonConvert.PopulateObject(json, obj, _replace);
                }
            }
        }

        public static void SetTheDfValue<T>(T obj)
        {
            lock (_lock)
            {
                _changed[typeof(T).FullName] = Newtonsoft.Json.JsonConvert.SerializeObject(obj);
            }
        }

        /// <summary>A copy of the type's default, or null when there is none.</summary>
        public static T GetTheDfValue<T>()
        {
            lock (_lock)
            {
                string json = Find(typeof(T));
                return json == null ? default(T) : Newtonsoft.Json.JsonConvert.DeserializeObject<T>(json);
            }
        }

        public static void SaveAllTheDfValue()
        {
            lock (_lock)
            {
                foreach (var pair in _changed)
                {
                    Saved()[pair.Key] = pair.Value;
                }
                _changed.Clear();
                FileManager.WriteToFile(FilePath, Newtonsoft.Json.JsonConvert.SerializeObject(_saved));
            }
        }

        public static void ClearAllTheDfValue()
        {
            lock (_lock)
            {
                _changed.Clear();
            }
        }
    }
}
