// Stand-in for the Unity engine: PlayerPrefs, kept in memory and saved to a file in Application.persistentDataPath.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, string[]> values = Read();

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "prefs.json"); } }

        static Dictionary<string, string[]> Read()
        {
            try { return JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(FilePath)); }
            catch (System.Exception e) when (e is IOException || e is JsonException) { return new Dictionary<string, string[]>(); }
        }

        internal static void Reset() { values = new Dictionary<string, string[]>(); }

        static string Get(string key, string type)
        {
            return values.TryGetValue(key, out string[] v) && v[0] == type ? v[1] : null;
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            string v = Get(key, "i");
            return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture);
        }
        public static string GetString(string key, string defaultValue = "") { return Get(key, "s") ?? defaultValue; }
        public static void SetInt(string key, int value) { values[key] = new[] { "i", value.ToString(CultureInfo.InvariantCulture) }; }
        public static void SetString(string key, string value) { values[key] = new[] { "s", value }; }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
        }
    }
}
