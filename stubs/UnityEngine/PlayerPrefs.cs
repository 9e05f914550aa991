// Stand-in for the Unity engine (UnityEngine.PlayerPrefs): see Object.cs.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Kept in PlayerPrefs.json under Application.persistentDataPath, written at each Set, so that a
    /// later run reads them.
    /// </summary>
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
            public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
        }

        static Store store;
        static string storePath;

        static Store Load()
        {
            string path = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
            // Unlike Unity, which keeps one set of prefs per company and product name, this store
            // follows Application.persistentDataPath and is read from disk again whenever that
            // path changes.
            if (path != storePath)
            {
                storePath = path;
                store = File.Exists(path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path)) : new Store();
            }
            return store;
        }

        static T Get<T>(Dictionary<string, T> values, string key, T defaultValue)
        {
            T value;
            return values.TryGetValue(key, out value) ? value : defaultValue;
        }

        static void Set<T>(Dictionary<string, T> values, string key, T value)
        {
            store.strings.Remove(key);
            store.floats.Remove(key);
            store.ints.Remove(key);
            values[key] = value;
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(storePath, JsonSerializer.Serialize(store));
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Get(Load().strings, key, defaultValue);
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return Get(Load().floats, key, defaultValue);
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Get(Load().ints, key, defaultValue);
        }

        public static void SetString(string key, string value)
        {
            Set(Load().strings, key, value);
        }

        public static void SetFloat(string key, float value)
        {
            Set(Load().floats, key, value);
        }

        public static void SetInt(string key, int value)
        {
            Set(Load().ints, key, value);
        }
    }
}
