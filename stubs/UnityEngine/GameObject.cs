// Stand-in of the Unity engine, written for this game: a scene object holding its components,
// active state, layer and tag.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;
        internal bool m_DontDestroyOnLoad;
        internal bool m_Dying;
        internal bool m_Asset;   // part of a loaded prefab asset: outside the scene, never woken
        readonly Transform m_Transform;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            m_Transform = new Transform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            EngineLoop.s_GameObjects.Add(this);
        }

        public Transform transform { get { return m_Transform; } }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Any int is kept as the layer here, while Unity accepts only layers 0 to 31 and reports
        /// an error for other values.
        /// </summary>
        public int layer { get; set; }
        /// <summary>
        /// Any string is taken as a tag here, while Unity throws for a tag that is not defined in
        /// the project's tag list; CompareTag below likewise only compares the strings, where Unity
        /// reports an undefined tag as an error.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public bool CompareTag(string value) { return tag == value; }

        public bool activeSelf { get { return m_ActiveSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                if (!m_ActiveSelf || m_Dying) return false;
                var parent = m_Transform.parent;
                return parent == null || parent.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            m_ActiveSelf = value;
            RefreshHierarchy();
        }

        /// <summary>Raises Awake, OnEnable and OnDisable on this object and below as their state now asks.</summary>
        internal void RefreshHierarchy()
        {
            foreach (var c in m_Components.ToArray()) c.Refresh();
            foreach (var child in m_Transform.m_Children.ToArray()) child.gameObject.RefreshHierarchy();
        }

        /// <summary>This object and every object below it, parents first.</summary>
        internal List<GameObject> Subtree()
        {
            var list = new List<GameObject> { this };
            for (int i = 0; i < list.Count; i++)
                list.AddRange(list[i].m_Transform.m_Children.Select(t => t.gameObject));
            return list;
        }

        internal override void DestroyNow(bool callbacks)
        {
            if (m_Destroyed || m_Dying) return;
            var all = Subtree();
            foreach (var go in all) go.m_Dying = true;
            if (callbacks)
            {
                foreach (var go in all)
                    foreach (var c in go.m_Components.ToArray()) c.Refresh();
                foreach (var go in all)
                    foreach (var c in go.m_Components.ToArray()) c.RaiseDestroy();
            }
            m_Transform.DetachFromParent();
            foreach (var go in all)
            {
                foreach (var c in go.m_Components) c.m_Destroyed = true;
                go.m_Destroyed = true;
            }
            EngineLoop.s_GameObjects.RemoveAll(go => go.m_Destroyed);
        }

        // ---- components ----

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        /// <summary>
        /// Nothing here stops a second Transform from being added, while Unity refuses that with an
        /// error and returns null.
        /// </summary>
        internal Component AddComponent(Type componentType)
        {
            foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var t in req.m_Types)
                    if (GetComponent(t) == null) AddComponent(t);
            var c = (Component)Activator.CreateInstance(componentType, true);
            c.m_GameObject = this;
            m_Components.Add(c);
            c.Refresh();
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        internal Component GetComponent(Type type)
        {
            return m_Components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.m_Destroyed);
        }

        public T[] GetComponents<T>() { return m_Components.Where(c => c is T && !c.m_Destroyed).Cast<T>().ToArray(); }

        internal Component[] GetComponents(Type type)
        {
            return m_Components.Where(c => type.IsInstanceOfType(c) && !c.m_Destroyed).ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return (T)(object)GetComponentInChildren(typeof(T), includeInactive);
        }

        internal Component GetComponentInChildren(Type type, bool includeInactive = false)
        {
            return GetComponentsInChildren(type, includeInactive).FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray();
        }

        /// <summary>Depth first from this object; inactive objects are skipped unless asked for.</summary>
        internal Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            var found = new List<Component>();
            CollectInChildren(type, includeInactive, found);
            return found.ToArray();
        }

        void CollectInChildren(Type type, bool includeInactive, List<Component> found)
        {
            if (!includeInactive && !activeInHierarchy) return;
            found.AddRange(GetComponents(type));
            foreach (var child in m_Transform.m_Children) child.gameObject.CollectInChildren(type, includeInactive, found);
        }

        public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }

        /// <summary>The first on this object or above it, on active objects.</summary>
        internal Component GetComponentInParent(Type type)
        {
            for (var t = m_Transform; t != null; t = t.parent)
            {
                var found = t.gameObject.activeInHierarchy ? t.gameObject.GetComponent(type) : null;
                if (found != null) return found;
            }
            return null;
        }

        // ---- messages ----

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            foreach (var c in m_Components.ToArray())
                if (c is MonoBehaviour && !c.m_Destroyed)
                    received |= Messages.Call(c, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        // ---- finding ----

        /// <summary>An active object by name, or by a path such as "UI Root/Screen_Top" (a leading '/' asks for a root).</summary>
        public static GameObject Find(string name)
        {
            var parts = name.Split('/');
            bool rooted = name.StartsWith("/");
            var names = parts.Where(p => p.Length > 0).ToArray();
            if (names.Length == 0) return null;
            foreach (var go in EngineLoop.s_GameObjects.ToArray())
            {
                if (!go.activeInHierarchy || go.name != names[names.Length - 1]) continue;
                var t = go.transform;
                bool match = true;
                for (int i = names.Length - 2; i >= 0 && match; i--)
                {
                    t = t.parent;
                    match = t != null && t.name == names[i];
                }
                if (match && (!rooted || t.parent == null)) return go;
            }
            return null;
        }
    }
}
