// Stand-in for UnityEngine.PlayerPrefs (the Unity engine can't run here): values kept in memory
// and in PlayerPrefs.json in the working folder, read at first use and written when the
// application quits.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        /// <summary>
        /// Prefs live in this file in the working folder, unlike Unity, which keeps them in a
        /// per-platform store such as the Windows registry.
        /// </summary>
        const string FileName = "PlayerPrefs.json";
        static Dictionary<string, object> values;

        static Dictionary<string, object> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, object>();
                    if (File.Exists(FileName))
                    {
                        var saved = JsonSerializer.Deserialize<Dictionary<string, Dictionary<string, JsonElement>>>(File.ReadAllText(FileName));
                        foreach (var pair in saved["int"]) values[pair.Key] = pair.Value.GetInt32();
                        foreach (var pair in saved["float"]) values[pair.Key] = pair.Value.GetSingle();
                        foreach (var pair in saved["string"]) values[pair.Key] = pair.Value.GetString();
                    }
                }
                return values;
            }
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out object value) && value is int stored ? stored : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return Values.TryGetValue(key, out object value) && value is float stored ? stored : defaultValue;
        }

        public static void SetFloat(string key, float value)
        {
            Values[key] = value;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Values.TryGetValue(key, out object value) && value is string stored ? stored : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value;
        }

        public static void DeleteAll()
        {
            Values.Clear();
        }

        public static void Save()
        {
            var saved = new Dictionary<string, Dictionary<string, object>>
            {
                ["int"] = new Dictionary<string, object>(),
                ["float"] = new Dictionary<string, object>(),
                ["string"] = new Dictionary<string, object>()
            };
            foreach (var pair in Values)
            {
                saved[pair.Value is int ? "int" : pair.Value is float ? "float" : "string"][pair.Key] = pair.Value;
            }
            File.WriteAllText(FileName, JsonSerializer.Serialize(saved));
        }
    }
}
