// Stand-in for the Unity engine's GameObject: components, activation (SetActive, activeSelf, activeInHierarchy),
// lookups by name and path, SendMessage, and the placeholder rule (a lookup on a placeholder finds a blank one).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool selfActive = true, keepOnLoad, isAsset, placeholder;
        internal View view;
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name) : this(name, false) { Engine.roots.Add(transform); }
        internal GameObject(string name, bool detached)
        {
            this.name = name;
            // Every object here gets a RectTransform, unlike Unity, where a new GameObject gets a
            // plain Transform.
            Attach(typeof(RectTransform));
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return selfActive; } }
        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || isAsset || !selfActive) return false;
                Transform p = transform.parent;
                return p == null ? Engine.roots.Contains(transform) : p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (selfActive == value || destroyed) return;
            bool was = activeInHierarchy;
            if (!value && was) Engine.Deactivate(this);
            selfActive = value;
            if (value && activeInHierarchy) Engine.Activate(this);
        }

        internal Component Attach(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public Component AddComponent(Type type)
        {
            Component c = Attach(type);
            Engine.Added(this, c);
            return c;
        }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            // A placeholder gets a new blank component of the asked type attached and returned,
            // where Unity would give null; Awake for it waits until Resources.Blank returns.
            if (placeholder && !type.IsAbstract && !type.IsInterface && typeof(Component).IsAssignableFrom(type))
            {
                Engine.BeginDeferAwake();
                Component c = Resources.Blank(Attach(type));
                Engine.EndDeferAwake(this);
                return c;
            }
            return null;
        }
        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(string type)
        {
            foreach (Component c in components) if (!c.destroyed && c.GetType().Name == type) return c;
            return null;
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (Component c in components) if (!c.destroyed && c is T t) list.Add(t);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : GetComponent<T>();
        }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            Collect(transform, includeInactive, list);
            return list.ToArray();
        }
        static void Collect<T>(Transform t, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !t.gameObject.activeInHierarchy && !t.gameObject.isAsset) return;
            foreach (Component c in t.gameObject.components) if (!c.destroyed && c is T x) list.Add(x);
            foreach (Transform child in t.children.ToArray()) Collect(child, includeInactive, list);
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
                foreach (Component c in t.gameObject.components) if (!c.destroyed && c is T x) return x;
            return default(T);
        }

        public static GameObject Find(string name)
        {
            string[] parts = name.Trim('/').Split('/');
            foreach (GameObject go in Engine.AllObjects())
            {
                if (!go.activeInHierarchy || go.name != parts[parts.Length - 1]) continue;
                Transform t = go.transform;
                bool match = true;
                for (int i = parts.Length - 2; i >= 0 && match; i--)
                {
                    t = t.parent;
                    match = t != null && t.name == parts[i];
                }
                if (match && (!name.StartsWith("/") || t.parent == null)) return go;
            }
            return null;
        }

        public static GameObject FindWithTag(string tag)
        {
            // A tag with no active match gives null here, even one never defined, unlike Unity,
            // which throws for an undefined tag.
            foreach (GameObject go in Engine.AllObjects()) if (go.activeInHierarchy && go.tag == tag) return go;
            return null;
        }

        public void SendMessage(string method) { SendMessage(method, null); }
        public void SendMessage(string method, object value)
        {
            // No error when no script has the method, unlike Unity's default, which requires a
            // receiver.
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour b && !c.destroyed) Messages.Call(b, method, value == null ? new object[0] : new[] { value });
        }
    }
}
