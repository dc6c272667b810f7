// Stand-in for the Unity engine: GameObject (components, AddComponent with [RequireComponent],
// GetComponent family, SetActive, tags, SendMessage, Find) and prefab assets kept outside scenes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfField = true;
        internal bool isAsset;              // prefab asset: outside all scenes, no life cycle
        internal SceneData sceneData;       // scene the object belongs to (null for assets)

        /// <summary>
        /// Any string is stored here; Unity throws when a tag that is not defined in the project's
        /// tag list is assigned.
        /// </summary>
        public string tag = "Untagged";
        /// <summary>
        /// Any int is stored here; Unity accepts only layers 0 to 31 and logs an error for other
        /// values.
        /// </summary>
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, Type.EmptyTypes) { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Engine.RegisterObject(this);
            Attach(components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
            foreach (var t in components)
                if (t != typeof(RectTransform) && t != typeof(Transform)) AddComponent(t);
        }

        /// <summary>Stand-in extra: makes an asset GameObject (a prefab) outside all scenes; its components get no life cycle.
        /// Instantiate(asset) gives a live copy. Children parented under it become assets too.</summary>
        public static GameObject CreatePrefab(string name)
        {
            var go = new GameObject(name);
            Engine.MoveToScene(go, null, true);
            return go;
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public Scene scene => new Scene(sceneData);

        public bool activeSelf => activeSelfField;
        public bool activeInHierarchy
        {
            get
            {
                for (var t = transform; t != null; t = t.parent)
                    if (!t.gameObject.activeSelfField) return false;
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (activeSelfField == value) return;
            activeSelfField = value;
            Engine.RefreshTree(this);
        }

        /// <summary>
        /// A tag that is not defined simply gives false here, while Unity reports an error for it.
        /// </summary>
        public bool CompareTag(string t) => tag == t;

        // ---- components ----
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform))
            {
                if (!(transform is RectTransform)) ReplaceTransform(new RectTransform());
                return transform;
            }
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var r in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                    if (r != null && GetComponent(r) == null) AddComponent(r);
            var c = (Component)Activator.CreateInstance(type, true);
            FillSerializedDefaults(c);
            Attach(c);
            return c;
        }

        internal void Attach(Component c)
        {
            c.owner = this;
            components.Add(c);
            Engine.OnComponentAdded(c);
        }

        void ReplaceTransform(Transform fresh)
        {
            var old = transform;
            old.CopyTo(fresh);
            fresh.owner = this;
            fresh.parentT = old.parentT;
            if (old.parentT != null) old.parentT.children[old.parentT.children.IndexOf(old)] = fresh;
            fresh.children.AddRange(old.children);
            foreach (var ch in old.children) ch.parentT = fresh;
            old.children.Clear();
            old.destroyed = true;
            Engine.OnComponentRemoved(old);
            components[0] = fresh;
            Engine.OnComponentAdded(fresh);
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type)
        {
            foreach (var c in components) if (type.IsInstanceOfType(c)) return c;
            return null;
        }
        public Component GetComponent(string typeName) => components.FirstOrDefault(c => c.GetType().Name == typeName);
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public Component[] GetComponents(Type type) => components.Where(type.IsInstanceOfType).ToArray();

        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public Component GetComponentInChildren(Type type, bool includeInactive = false) =>
            (Component)Descend(this, includeInactive).SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) =>
            Descend(this, includeInactive).SelectMany(g => g.components.OfType<T>()).ToArray();

        public T GetComponentInParent<T>() => GetComponentInParent<T>(false);
        public T GetComponentInParent<T>(bool includeInactive) => GetComponentsInParent<T>(includeInactive).FirstOrDefault();
        public T[] GetComponentsInParent<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            for (var t = transform; t != null; t = t.parent)
                if (includeInactive || t.gameObject.activeInHierarchy) found.AddRange(t.gameObject.components.OfType<T>());
            return found.ToArray();
        }

        // Depth-first, self first; inactive objects (and what is under them) are skipped unless includeInactive.
        static IEnumerable<GameObject> Descend(GameObject go, bool includeInactive)
        {
            if (!includeInactive && !go.activeInHierarchy) yield break;
            yield return go;
            foreach (var child in go.transform.children.ToArray())
                foreach (var g in Descend(child.gameObject, includeInactive)) yield return g;
        }

        // ---- messages ----
        public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (var c in components.ToArray())
                if (c is MonoBehaviour mb && Engine.CallMessage(mb, methodName, value)) received = true;
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError($"SendMessage {methodName} has no receiver!");
        }

        // ---- find ----
        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
                var root = Engine.AllObjects().FirstOrDefault(g => g.transform.parent == null && g.name == parts[0] && g.activeInHierarchy);
                var t = root == null ? null : root.transform.Find(parts[1]);
                return t != null && t.gameObject.activeInHierarchy ? t.gameObject : null;
            }
            return Engine.AllObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }
    }
}
