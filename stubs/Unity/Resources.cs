// Stand-in for the Unity engine: Resources (assets the player registers, and ScriptableObject assets read
// from JSON files under Data/ beside the program), ScriptableObject and JsonUtility (fields by name).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
        /// <summary>
        /// This only constructs the object; Unity's CreateInstance also calls Awake and OnEnable on
        /// the new instance.
        /// </summary>
        public static ScriptableObject CreateInstance(Type type) => (ScriptableObject)Activator.CreateInstance(type, true);
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();
        static readonly Dictionary<string, Object> loadedJson = new Dictionary<string, Object>();

        /// <summary>Stand-in extra: makes Resources.Load(path) return the asset. Cleared by Engine.Reset.</summary>
        public static void Register(string path, Object asset) => registered[path] = asset;

        internal static void ResetState() { registered.Clear(); loadedJson.Clear(); }

        static string DataDir => Path.Combine(AppContext.BaseDirectory, "Data");

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
        public static Object Load(string path, Type type)
        {
            if (registered.TryGetValue(path, out var asset) && type.IsInstanceOfType(asset)) return asset;
            if (typeof(ScriptableObject).IsAssignableFrom(type))
            {
                string file = Path.Combine(DataDir, path + ".json");
                if (File.Exists(file)) return LoadJson(file, type);
            }
            return null;
        }

        public static T[] LoadAll<T>(string path) where T : Object => LoadAll(path, typeof(T)).Cast<T>().ToArray();
        public static Object[] LoadAll(string path) => LoadAll(path, typeof(Object));
        public static Object[] LoadAll(string path, Type type)
        {
            string prefix = path.TrimEnd('/') + "/";
            var found = registered.Where(p => (p.Key == path || p.Key.StartsWith(prefix)) && type.IsInstanceOfType(p.Value))
                                  .OrderBy(p => p.Key, StringComparer.Ordinal).Select(p => p.Value).ToList();
            string dir = Path.Combine(DataDir, path);
            if (typeof(ScriptableObject).IsAssignableFrom(type) && Directory.Exists(dir))
                foreach (var file in Directory.GetFiles(dir, "*.json").OrderBy(f => Path.GetFileName(f), StringComparer.Ordinal))
                    found.Add(LoadJson(file, type));
            return found.ToArray();
        }

        // The same file gives the same object until Reset, like a loaded asset.
        static Object LoadJson(string file, Type type)
        {
            string key = type.FullName + "|" + Path.GetFullPath(file);
            if (loadedJson.TryGetValue(key, out var obj)) return obj;
            var so = ScriptableObject.CreateInstance(type);
            JsonUtility.FromJsonOverwrite(File.ReadAllText(file), so);
            so.name = Path.GetFileNameWithoutExtension(file);
            return loadedJson[key] = so;
        }

        /// <summary>
        /// This frees nothing, and the cached JSON objects stay until ResetState, unlike Unity,
        /// which unloads assets that nothing references.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();
    }

    /// <summary>Public and [SerializeField] fields by name: string, numbers, bool, enums (as int or name),
    /// arrays and List&lt;T&gt;, nested [Serializable] classes and structs. Object references are left as they are.</summary>
    public static class JsonUtility
    {
        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));
        /// <summary>
        /// This builds any type, including Object subclasses; Unity's FromJson throws for
        /// MonoBehaviour and ScriptableObject types, which must be filled through
        /// FromJsonOverwrite.
        /// </summary>
        public static object FromJson(string json, Type type)
        {
            object obj = Activator.CreateInstance(type, true);
            using var doc = JsonDocument.Parse(json);
            return Fill(obj, type, doc.RootElement);
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            using var doc = JsonDocument.Parse(json);
            Fill(objectToOverwrite, objectToOverwrite.GetType(), doc.RootElement);
        }

        static IEnumerable<FieldInfo> Fields(Type type)
        {
            var chain = new List<Type>();
            for (var t = type; t != null && t != typeof(object) && t != typeof(ValueType) && t != typeof(Object); t = t.BaseType) chain.Insert(0, t);
            foreach (var t in chain)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly && (f.IsPublic || f.GetCustomAttribute<SerializeField>() != null)) yield return f;
        }

        static object Fill(object obj, Type type, JsonElement e)
        {
            if (e.ValueKind != JsonValueKind.Object) return obj;
            foreach (var f in Fields(type))
            {
                if (!e.TryGetProperty(f.Name, out var v) || typeof(Object).IsAssignableFrom(f.FieldType)) continue;
                f.SetValue(obj, Read(v, f.FieldType, f.GetValue(obj)));
            }
            return obj;
        }

        static object Read(JsonElement v, Type type, object existing)
        {
            if (type == typeof(string)) return v.ValueKind == JsonValueKind.String ? v.GetString() : v.ValueKind == JsonValueKind.Null ? null : v.GetRawText();
            if (type.IsEnum)
                return v.ValueKind == JsonValueKind.String ? Enum.Parse(type, v.GetString(), true) : Enum.ToObject(type, v.GetInt64());
            if (type == typeof(bool)) return v.ValueKind == JsonValueKind.True || (v.ValueKind == JsonValueKind.Number && v.GetDouble() != 0);
            if (type.IsPrimitive) return Convert.ChangeType(v.GetDouble(), type, CultureInfo.InvariantCulture);
            if (type == typeof(decimal)) return v.GetDecimal();
            if (type.IsArray)
            {
                var elementType = type.GetElementType();
                var items = v.ValueKind == JsonValueKind.Array ? v.EnumerateArray().ToArray() : Array.Empty<JsonElement>();
                var arr = Array.CreateInstance(elementType, items.Length);
                for (int i = 0; i < items.Length; i++) arr.SetValue(Read(items[i], elementType, null), i);
                return arr;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var elementType = type.GetGenericArguments()[0];
                var list = (IList)Activator.CreateInstance(type);
                if (v.ValueKind == JsonValueKind.Array)
                    foreach (var item in v.EnumerateArray()) list.Add(Read(item, elementType, null));
                return list;
            }
            if (typeof(Object).IsAssignableFrom(type)) return existing;
            object target = existing ?? Activator.CreateInstance(type, true);
            return Fill(target, type, v);
        }
    }
}
