// Stand-in for the Unity engine: PlayerPrefs kept in memory, loaded from and saved to the JSON file named by
// the environment variable PLAYERPREFS_FILE (default "playerprefs.json" in the working folder).
// File layout: {"int": {key: n}, "float": {key: x}, "string": {key: "s"}}.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;

        static string FilePath
        {
            get
            {
                string p = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
                return string.IsNullOrEmpty(p) ? "playerprefs.json" : p;
            }
        }

        static Dictionary<string, object> Values { get { if (values == null) Load(); return values; } }

        /// <summary>Reads the file again (Engine.Reset calls this); a missing file gives empty prefs.</summary>
        internal static void Load()
        {
            values = new Dictionary<string, object>();
            if (!File.Exists(FilePath)) return;
            using var doc = JsonDocument.Parse(File.ReadAllText(FilePath));
            var root = doc.RootElement;
            if (root.TryGetProperty("int", out var ints))
                foreach (var p in ints.EnumerateObject()) values[p.Name] = p.Value.GetInt32();
            if (root.TryGetProperty("float", out var floats))
                foreach (var p in floats.EnumerateObject()) values[p.Name] = p.Value.GetSingle();
            if (root.TryGetProperty("string", out var strings))
                foreach (var p in strings.EnumerateObject()) values[p.Name] = p.Value.GetString();
        }

        /// <summary>
        /// Writes every value to the JSON file, grouped by type, and only when called. Unity
        /// instead keeps prefs in a platform store, such as the Windows registry, and also writes
        /// them when the application quits.
        /// </summary>
        public static void Save()
        {
            var doc = new Dictionary<string, Dictionary<string, object>>
            {
                ["int"] = Values.Where(p => p.Value is int).ToDictionary(p => p.Key, p => p.Value),
                ["float"] = Values.Where(p => p.Value is float).ToDictionary(p => p.Key, p => p.Value),
                ["string"] = Values.Where(p => p.Value is string).ToDictionary(p => p.Key, p => p.Value),
            };
            string dir = Path.GetDirectoryName(Path.GetFullPath(FilePath));
            Directory.CreateDirectory(dir);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(doc, new JsonSerializerOptions
                { WriteIndented = true, Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }));
        }

        public static void SetInt(string key, int value) => Values[key] = value;
        public static void SetFloat(string key, float value) => Values[key] = value;
        public static void SetString(string key, string value) => Values[key] = value ?? "";
        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => Values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteKey(string key) => Values.Remove(key);
        public static void DeleteAll() => Values.Clear();
    }
}
