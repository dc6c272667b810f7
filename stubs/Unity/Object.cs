// Stand-in for the Unity engine: UnityEngine.Object (name, destroyed objects compare equal to null,
// Instantiate as a deep copy with references remapped, Destroy at end of frame, FindObjectOfType).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        readonly int instanceId = ++nextId;
        string objectName = "";
        internal bool destroyed;

        public virtual string name { get => objectName; set => objectName = value ?? ""; }
        public int GetInstanceID() => instanceId;
        public override string ToString() => $"{name} ({GetType().FullName})";

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static implicit operator bool(Object o) => !IsNull(o);
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object other ? this == other : o == null && destroyed;
        public override int GetHashCode() => instanceId;

        // ---- Instantiate ----
        public static T Instantiate<T>(T original) where T : Object => (T)Copy(original, null, false, null, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Copy(original, parent, false, null, null);
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object =>
            (T)Copy(original, parent, worldPositionStays, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            (T)Copy(original, null, false, position, rotation);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object =>
            (T)Copy(original, parent, false, position, rotation);
        public static Object Instantiate(Object original) => Copy(original, null, false, null, null);
        public static Object Instantiate(Object original, Transform parent) => Copy(original, parent, false, null, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Copy(original, null, false, position, rotation);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) =>
            Copy(original, parent, false, position, rotation);

        static Object Copy(Object original, Transform parent, bool worldPositionStays, Vector3? position, Quaternion? rotation)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject sourceRoot = original is GameObject g ? g : original is Component c ? c.gameObject : null;
            if (sourceRoot == null)
            {
                // Assets (ScriptableObject, Sprite, ...): a field-by-field copy.
                var clone = (Object)CloneFields(original, original.GetType(), new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance));
                clone.name = original.name + "(Clone)";
                return clone;
            }
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            Engine.BeginDefer();
            try
            {
                var copyRoot = CopyHierarchy(sourceRoot, map);
                copyRoot.name = sourceRoot.name + "(Clone)";
                foreach (var pair in map.ToArray())
                    if (pair.Key is Component src && !(src is Transform)) CopyComponentFields(src, (Component)pair.Value, map);
                var t = copyRoot.transform;
                Vector3 world = sourceRoot.transform.position;
                if (parent != null) t.SetParent(parent, false);
                if (parent == null || worldPositionStays) t.position = world;
                if (position.HasValue) t.position = position.Value;
                if (rotation.HasValue) t.rotation = rotation.Value;
            }
            finally { Engine.EndDefer(); }
            return map[original];
        }

        static GameObject CopyHierarchy(GameObject src, Dictionary<Object, Object> map)
        {
            // The copy starts in the active scene (or the scene being built); SetParent moves it to its parent's scene.
            var dst = new GameObject(src.name, src.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
            map[src] = dst;
            dst.tag = src.tag;
            dst.layer = src.layer;
            dst.activeSelfField = src.activeSelfField;
            src.transform.CopyTo(dst.transform);
            map[src.transform] = dst.transform;
            foreach (var comp in src.components)
            {
                if (comp is Transform) continue;
                var copy = (Component)Activator.CreateInstance(comp.GetType(), true);
                map[comp] = copy;
                dst.Attach(copy);
            }
            foreach (Transform child in src.transform)
            {
                var childCopy = CopyHierarchy(child.gameObject, map);
                childCopy.transform.SetParent(dst.transform, false);
            }
            return dst;
        }

        // Engine base types whose fields are bookkeeping, never copied by Instantiate.
        static readonly HashSet<Type> baseTypes = new HashSet<Type>
            { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour) };

        static void CopyComponentFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            if (src is Behaviour sb) ((Behaviour)dst).enabledField = sb.enabledField;
            CopyFieldsInto(src, dst, src.GetType(), map);
        }

        static void CopyFieldsInto(object src, object dst, Type type, Dictionary<Object, Object> map)
        {
            for (var t = type; t != null && !baseTypes.Contains(t) && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!IsCopiedField(f)) continue;
                    f.SetValue(dst, CopyValue(f.GetValue(src), map));
                }
            }
        }

        /// <summary>Fields the engine serializes: for the engine's own types every field; for game types
        /// public or [SerializeField] ones that are not static, readonly, [NonSerialized] or of a type Unity cannot serialize.</summary>
        internal static bool IsCopiedField(FieldInfo f)
        {
            if (f.IsStatic || f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
            if (f.DeclaringType.Assembly == typeof(Object).Assembly) return true;
            if (f.IsInitOnly || f.IsLiteral) return false;
            if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) return false;
            return IsSerializableType(f.FieldType);
        }

        /// <summary>Unity's loader never leaves a serialized field of a plain class, list or array type null:
        /// such fields of a new component get an empty instance (a UnityEvent, a [Serializable] class, an empty list).</summary>
        internal static void FillSerializedDefaults(Component c)
        {
            for (var t = c.GetType(); t != null && !baseTypes.Contains(t); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.DeclaringType.Assembly == typeof(Object).Assembly || !IsCopiedField(f) || f.GetValue(c) != null) continue;
                    var ft = f.FieldType;
                    if (ft.IsArray) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
                    else if (ft.IsClass && ft != typeof(string) && !typeof(Object).IsAssignableFrom(ft) && ft.GetConstructor(Type.EmptyTypes) != null)
                        f.SetValue(c, Activator.CreateInstance(ft));
                }
        }

        internal static bool IsSerializableType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            // Only the element type is checked, so arrays of arrays or lists count as serializable
            // here, and on the next line lists of lists or arrays do too; Unity does not serialize
            // such nested containers.
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializableType(t.GetGenericArguments()[0]);
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract || t.IsGenericType) return false;
            return t.Assembly == typeof(Object).Assembly || t.IsDefined(typeof(SerializableAttribute), false);
        }

        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var m) ? m : o;
                case string _: return v;
                case Delegate d: return RemapDelegate(d, map);
                case Array a:
                    {
                        var copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                        for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map), i);
                        return copy;
                    }
                case IList list when v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>):
                    {
                        var copy = (IList)Activator.CreateInstance(v.GetType());
                        foreach (var e in list) copy.Add(CopyValue(e, map));
                        return copy;
                    }
            }
            var type = v.GetType();
            if (type.IsPrimitive || type.IsEnum) return v;
            if (type.IsValueType || type.IsDefined(typeof(SerializableAttribute), false) || type.Assembly == typeof(Object).Assembly) return CloneFields(v, type, map);
            return v;
        }

        static object CloneFields(object v, Type type, Dictionary<Object, Object> map)
        {
            object copy = type.IsValueType ? v : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
            if (!type.IsValueType && type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                copy = Activator.CreateInstance(type, true);
            for (var t = type; t != null && t != typeof(object) && t != typeof(ValueType) && t != typeof(Object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (IsCopiedField(f)) f.SetValue(copy, CopyValue(f.GetValue(v), map));
            return copy;
        }

        static Delegate RemapDelegate(Delegate d, Dictionary<Object, Object> map)
        {
            Delegate result = null;
            foreach (var part in d.GetInvocationList())
            {
                Delegate p = part;
                if (part.Target is Object o && map.TryGetValue(o, out var m))
                    p = Delegate.CreateDelegate(part.GetType(), m, part.Method);
                result = Delegate.Combine(result, p);
            }
            return result;
        }

        // ---- Destroy ----
        public static void Destroy(Object obj) => Destroy(obj, 0f);
        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            Engine.QueueDestroy(obj, t);
        }
        public static void DestroyImmediate(Object obj)
        {
            if (IsNull(obj)) return;
            Engine.DestroyNow(obj);
        }

        // ---- Find ----
        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (var go in Engine.AllObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) found.Add(go);
                foreach (var c in go.components)
                    if (type.IsInstanceOfType(c)) found.Add(c);
            }
            return found.ToArray();
        }
    }
}
