// Stands in for the Unity engine: PlayerPrefs, kept in a file under the host's writable folder.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        internal static string s_File;
        static Dictionary<string, string> s_Values;

        static Dictionary<string, string> Values
        {
            get
            {
                if (s_Values == null)
                    s_Values = s_File != null && File.Exists(s_File)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(s_File)) : new Dictionary<string, string>();
                return s_Values;
            }
        }

        internal static void Reload() { s_Values = null; }

        static string Get(string key, char kind)
        {
            return Values.TryGetValue(key, out string v) && v.Length > 0 && v[0] == kind ? v.Substring(2) : null;
        }

        /// <summary>
        /// Every Set writes the whole file at once in this stub, unlike Unity, which keeps changes
        /// in memory until Save is called or the application quits.
        /// </summary>
        static void Set(string key, char kind, string value) { Values[key] = kind + ":" + value; Save(); }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { string v = Get(key, 'i'); return v != null ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue; }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { string v = Get(key, 'f'); return v != null ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue; }
        public static string GetString(string key) { return GetString(key, string.Empty); }
        public static string GetString(string key, string defaultValue) { return Get(key, 's') ?? defaultValue; }
        public static void SetInt(string key, int value) { Set(key, 'i', value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetFloat(string key, float value) { Set(key, 'f', value.ToString("R", CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Set(key, 's', value ?? string.Empty); }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }

        public static void Save()
        {
            // When s_File is null nothing is written and values last only for the process, while
            // Unity always persists them.
            if (s_File != null && s_Values != null) File.WriteAllText(s_File, JsonSerializer.Serialize(s_Values));
        }
    }
}
