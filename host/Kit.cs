// The player's toolkit for building scenes as the engine's scene files would: objects, components,
// serialized field values and button wiring. It holds no game rule.
using System;
using System.Reflection;
using naichilab;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// Builds objects, components and serialized values the way a scene file would. Set and Get
    /// reach non-public fields by their string name, so a renamed field is only noticed at run
    /// time, as a MissingMemberException.
    /// </summary>
    public static class Kit
    {
        /// <summary>A new object, under parent when given.</summary>
        public static GameObject Obj(string name, Component parent = null, bool active = true)
        {
            var go = new GameObject(name);
            if (parent != null)
            {
                // Passing false keeps the new object's local transform as it was created instead
                // of keeping its world position, so builders set localPosition afterwards.
                go.transform.SetParent(parent.transform, false);
            }
            if (!active)
            {
                // The object is created active and switched off only after it is parented, and
                // only when asked.
                go.SetActive(false);
            }
            return go;
        }

        /// <summary>A UI object with a RectTransform.</summary>
        public static RectTransform Rect(string name, Component parent = null, bool active = true)
        {
            var go = Obj(name, parent, active);
            // GetComponent comes first, so an object that already has a RectTransform keeps that
            // one and does not get a second.
            return go.GetComponent<RectTransform>() ?? go.AddComponent<RectTransform>();
        }

        /// <summary>A scene's 640x1136 canvas with the game's CanvasInitializer (camera, sorting layer and order).</summary>
        public static RectTransform Canvas(string name, CanvasInitializer.Cameras camera, string sortingLayer, int sortingOrder)
        {
            RectTransform canvas = Rect(name);
            // The Canvas is added before the CanvasInitializer. The initializer's three fields are
            // then filled by name, as the inspector would fill them.
            Add<Canvas>(canvas.gameObject);
            var init = Add<CanvasInitializer>(canvas.gameObject);
            Set(init, "RenderCamera", camera);
            Set(init, "SortingLayerName", sortingLayer);
            Set(init, "SortingOrder", sortingOrder);
            // The size comes from Constants, so every canvas built here has the same size.
            canvas.sizeDelta = new Vector2(Constants.RESOLUTION_X, Constants.RESOLUTION_Y);
            return canvas;
        }

        public static T Add<T>(GameObject go) where T : Component
        {
            // Returns the existing component of that type when there is one. Repeated calls, such
            // as Image and then Button on the same object, therefore share instances and never
            // duplicate them.
            return go.GetComponent<T>() ?? go.AddComponent<T>();
        }

        /// <summary>An object holding one component.</summary>
        public static T Make<T>(string name, Component parent = null, bool active = true) where T : Component
        {
            return Add<T>(Obj(name, parent, active));
        }

        /// <summary>Sets a field (private or inherited, as the inspector would) or a property.</summary>
        public static T Set<T>(T target, string member, object value)
        {
            // Walks from the runtime type up through each base type, using DeclaredOnly at each
            // level, so that private fields declared in base classes are found. At each level a
            // field is checked before a property, and the first match wins.
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                FieldInfo f = t.GetField(member, flags);
                if (f != null)
                {
                    // FieldInfo.SetValue does no conversion, so value must already fit the field's
                    // type or the call throws.
                    f.SetValue(target, value);
                    return target;
                }
                PropertyInfo p = t.GetProperty(member, flags);
                // A property without a setter is skipped, and the search goes on up the chain.
                if (p != null && p.CanWrite)
                {
                    p.SetValue(target, value);
                    return target;
                }
            }
            // Reached only when no type in the chain declares a writable member of that name.
            throw new MissingMemberException(target.GetType().Name, member);
        }

        public static object Get(object target, string member)
        {
            // Get uses the same search as Set and returns an untyped object, so callers cast it.
            // Unlike Set, it does not check whether a property can be read.
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                FieldInfo f = t.GetField(member, flags);
                if (f != null)
                {
                    return f.GetValue(target);
                }
                PropertyInfo p = t.GetProperty(member, flags);
                if (p != null)
                {
                    return p.GetValue(target);
                }
            }
            throw new MissingMemberException(target.GetType().Name, member);
        }

        public static TextMeshProUGUI Text(string name, Component parent, string text = "")
        {
            // An omitted text leaves the component showing an empty string.
            var t = Make<TextMeshProUGUI>(name, parent);
            t.text = text;
            return t;
        }

        public static Image Image(string name, Component parent, bool active = true)
        {
            var go = Obj(name, parent, active);
            // The RectTransform is ensured before the Image, so the result is laid out as a UI
            // object.
            Add<RectTransform>(go);
            return Add<Image>(go);
        }

        /// <summary>A button with its image; onClick is wired to the given method when one is given.</summary>
        public static Button Button(string name, Component parent, UnityAction onClick = null, bool active = true)
        {
            var image = Image(name, parent, active);
            var b = Add<Button>(image.gameObject);
            // Uses the object's own Image as the button's image.
            b.image = image;
            if (onClick != null)
            {
                // Without a listener, the button has no click handler of its own. Callers such as
                // EventBalloons may wire one later.
                b.onClick.AddListener(onClick);
            }
            return b;
        }

        /// <summary>A button of the given component type (e.g. MyButton).</summary>
        public static T Button<T>(string name, Component parent, UnityAction onClick = null, bool active = true) where T : Button
        {
            var image = Image(name, parent, active);
            // Same as the non-generic Button, except the component is of type T, for Button
            // subclasses.
            var b = Add<T>(image.gameObject);
            b.image = image;
            if (onClick != null)
            {
                b.onClick.AddListener(onClick);
            }
            return b;
        }

        public static Toggle Toggle(string name, Component parent, UnityAction<bool> onValueChanged = null)
        {
            var image = Image(name, parent);
            // Unlike Button, no image is assigned to the toggle, and a listener is added only when
            // one is given.
            var t = Add<Toggle>(image.gameObject);
            if (onValueChanged != null)
            {
                t.onValueChanged.AddListener(onValueChanged);
            }
            return t;
        }
    }
}
