// Stand-in for the Unity engine: Component, Behaviour (enabled), Transform (hierarchy, positions as plain
// translation through the parent chain, sibling order, Find) and RectTransform (plain layout fields).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject => owner;
        public Transform transform => owner.transform;
        public string tag { get => owner.tag; set => owner.tag = value; }
        public override string name
        {
            get => owner != null ? owner.name : base.name;
            set { if (owner != null) owner.name = value; else base.name = value; }
        }

        public bool CompareTag(string t) => owner.tag == t;
        public T GetComponent<T>() => owner.GetComponent<T>();
        public Component GetComponent(Type type) => owner.GetComponent(type);
        public T[] GetComponents<T>() => owner.GetComponents<T>();
        public T GetComponentInChildren<T>() => owner.GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive) => owner.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>() => owner.GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) => owner.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => owner.GetComponentInParent<T>(false);
        public T GetComponentInParent<T>(bool includeInactive) => owner.GetComponentInParent<T>(includeInactive);
        public T[] GetComponentsInParent<T>(bool includeInactive = false) => owner.GetComponentsInParent<T>(includeInactive);
        public void SendMessage(string methodName) => owner.SendMessage(methodName);
        public void SendMessage(string methodName, object value) => owner.SendMessage(methodName, value);
        public void SendMessage(string methodName, object value, SendMessageOptions options) => owner.SendMessage(methodName, value, options);
    }

    public class Behaviour : Component
    {
        internal bool enabledField = true;

        public bool enabled
        {
            get => enabledField;
            set
            {
                if (enabledField == value) return;
                enabledField = value;
                if (this is MonoBehaviour mb) Engine.Refresh(mb);
            }
        }
        public bool isActiveAndEnabled => enabledField && !destroyed && owner.activeInHierarchy;
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 localPos;
        Quaternion localRot = Quaternion.identity;

        public Vector3 localPosition { get => localPos; set => localPos = value; }
        public Quaternion localRotation { get => localRot; set => localRot = value; }
        public Vector3 localScale = Vector3.one;

        /// <summary>World position: the sum of local positions up the parent chain (no rotation or scale applied).</summary>
        public Vector3 position
        {
            get => parentT == null ? localPos : parentT.position + localPos;
            set => localPos = parentT == null ? value : value - parentT.position;
        }
        /// <summary>Kept plainly: the world rotation is the local one (rotations are not composed).</summary>
        public Quaternion rotation { get => localRot; set => localRot = value; }
        public Vector3 lossyScale => parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale);

        // ---- hierarchy ----
        public Transform parent { get => parentT; set => SetParent(value, true); }
        public Transform root { get { var t = this; while (t.parentT != null) t = t.parentT; return t; } }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, parentT)) return;
            Vector3 world = position;
            parentT?.children.Remove(this);
            parentT = p;
            p?.children.Add(this);
            // Only the world position is kept here. Unity also keeps world rotation and scale by
            // adjusting the local ones.
            if (worldPositionStays) position = world;
            if (p != null) Engine.MoveToScene(gameObject, p.gameObject.sceneData, p.gameObject.isAsset);
            Engine.RefreshTree(gameObject);
        }

        /// <summary>
        /// Returns 0 for any object without a parent. Unity instead gives a root object's index
        /// among its scene's root objects.
        /// </summary>
        public int GetSiblingIndex() => parentT == null ? 0 : parentT.children.IndexOf(this);
        public void SetSiblingIndex(int index)
        {
            // Does nothing for a root object, whereas Unity reorders it among the scene's root
            // objects.
            if (parentT == null) return;
            parentT.children.Remove(this);
            parentT.children.Insert(Math.Max(0, Math.Min(index, parentT.children.Count)), this);
        }
        public void SetAsFirstSibling() => SetSiblingIndex(0);
        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);

        /// <summary>Finds a child by name, or by a path of names separated by '/'.</summary>
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (var part in n.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }

        internal virtual void CopyTo(Transform dst)
        {
            dst.localPos = localPos;
            dst.localRot = localRot;
            dst.localScale = localScale;
        }
    }

    /// <summary>Layout fields kept plainly; anchoredPosition is the local position's x and y.</summary>
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
        public Vector2 pivot = new Vector2(0.5f, 0.5f);

        public Vector2 anchoredPosition
        {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
        public Vector3 anchoredPosition3D { get => localPosition; set => localPosition = value; }

        /// <summary>Size and position relative to the pivot: sizeDelta plus the anchors' share of the parent's size.</summary>
        public Rect rect
        {
            get
            {
                Vector2 parentSize = parentT is RectTransform p ? p.rect.size : Vector2.zero;
                Vector2 size = sizeDelta + Vector2.Scale(anchorMax - anchorMin, parentSize);
                return new Rect(-pivot.x * size.x, -pivot.y * size.y, size.x, size.y);
            }
        }

        internal override void CopyTo(Transform dst)
        {
            base.CopyTo(dst);
            if (dst is RectTransform r)
            {
                r.sizeDelta = sizeDelta; r.anchorMin = anchorMin; r.anchorMax = anchorMax; r.pivot = pivot;
            }
        }
    }
}
