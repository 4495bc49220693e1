// Stand-in for Unity's PlayerPrefs: kept in playerprefs.json in the data folder (GAME_DATA), written on each change.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    /// <summary>
    /// Keeps preferences in a JSON file under persistentDataPath, reread when that path changes;
    /// each SetInt, SetString and DeleteAll rewrites the file at once, whereas Unity writes changes
    /// to disk only on Save or quit.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly object gate = new object();
        static Dictionary<string, object> prefs;
        static string loadedFrom;

        static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.json");

        // Values by key; reloaded from the file when the data folder changes.
        static Dictionary<string, object> Prefs
        {
            get
            {
                string file = FilePath;
                if (prefs == null || loadedFrom != file)
                {
                    prefs = new Dictionary<string, object>();
                    loadedFrom = file;
                    if (File.Exists(file))
                        foreach (var kv in JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(file)))
                            prefs[kv.Key] = kv.Value is long l ? (object)(int)l : kv.Value;
                }
                return prefs;
            }
        }

        static T Get<T>(string key, T defaultValue)
        {
            lock (gate) return Prefs.TryGetValue(key, out object v) && v is T t ? t : defaultValue;
        }

        static void Set(string key, object value)
        {
            lock (gate) { Prefs[key] = value; Save(); }
        }

        public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
        public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value ?? "");

        public static bool HasKey(string key)
        {
            lock (gate) return Prefs.ContainsKey(key);
        }

        public static void DeleteAll()
        {
            lock (gate) { Prefs.Clear(); Save(); }
        }

        public static void Save()
        {
            lock (gate)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
                File.WriteAllText(FilePath, JsonConvert.SerializeObject(Prefs, Formatting.Indented));
            }
        }
    }
}
