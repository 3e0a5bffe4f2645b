// Stand-in for Unity's PlayerPrefs: int/float/string values by key, kept in PlayerPrefs.txt (JSON: key ->
// "i:5" / "f:0.5" / "s:text") in Application.persistentDataPath; read on first use, written on every change.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    string p = FilePath;
                    values = File.Exists(p)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(p))
                        : new Dictionary<string, string>();
                }
                return values;
            }
        }

        public static void Save()
        {
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values, new JsonSerializerOptions { WriteIndented = true }));
        }

        static string Get(string key, char kind)
        {
            string v;
            if (Values.TryGetValue(key, out v) && v.Length >= 2 && v[0] == kind) return v.Substring(2);
            return null;
        }

        static void Set(string key, char kind, string value)
        {
            Values[key] = kind + ":" + value;
            // Every Set writes the whole file at once. Unity keeps changes in memory until Save is
            // called or the application quits.
            Save();
        }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            string v = Get(key, 'i');
            return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture);
        }
        public static void SetInt(string key, int value) { Set(key, 'i', value.ToString(CultureInfo.InvariantCulture)); }

        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue)
        {
            string v = Get(key, 'f');
            return v == null ? defaultValue : float.Parse(v, CultureInfo.InvariantCulture);
        }
        public static void SetFloat(string key, float value) { Set(key, 'f', value.ToString("R", CultureInfo.InvariantCulture)); }

        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue)
        {
            string v = Get(key, 's');
            return v ?? defaultValue;
        }
        public static void SetString(string key, string value) { Set(key, 's', value ?? ""); }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        // forget what was read, so the next use reads the file again (for tests that change GAME_DATA_DIR)
        public static void Reload() { values = null; }
    }
}
