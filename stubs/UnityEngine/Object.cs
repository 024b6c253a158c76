// Stand-in of the Unity engine, written for this game: the base of every engine object, with
// Unity's rule that a destroyed object compares equal to null.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        static int s_NextInstanceId = 1;

        [SerializeField] string m_Name = "";
        int m_InstanceId = s_NextInstanceId++;
        internal bool m_Destroyed;
        internal float m_DestroyAt = -1f;   // time of a pending Destroy, -1 when none

        public virtual string name
        {
            get { return m_Name; }
            set { m_Name = value ?? ""; }
        }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }
        public override bool Equals(object other) { return other is Object && this == (Object)other; }
        public override int GetHashCode() { return m_InstanceId; }

        static bool IsNull(Object o) { return (object)o == null || o.m_Destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return !IsNull(o); }

        /// <summary>Destroys the object at the end of this frame, or of the frame in which t seconds have passed.</summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            if (IsNull(obj)) return;
            float at = Time.time + Math.Max(0f, t);
            if (obj.m_DestroyAt < 0f || at < obj.m_DestroyAt) obj.m_DestroyAt = at;
            EngineLoop.s_PendingDestroy.Add(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (IsNull(obj)) return;
            obj.DestroyNow(true);
        }

        /// <summary>A copy of an object that is not part of a hierarchy (a material, a texture).</summary>
        internal Object ShallowCopy()
        {
            var copy = (Object)MemberwiseClone();
            copy.m_InstanceId = s_NextInstanceId++;
            copy.m_DestroyAt = -1f;
            return copy;
        }

        /// <summary>Tears the object down; callbacks are raised unless the whole app is killed.</summary>
        internal virtual void DestroyNow(bool callbacks) { m_Destroyed = true; }

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.m_DontDestroyOnLoad = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var found = new List<T>();
            foreach (var go in EngineLoop.s_GameObjects)
            {
                if (!go.activeInHierarchy) continue;
                if (go is T) found.Add((T)(Object)go);
                foreach (var c in go.m_Components)
                    if (c is T) found.Add((T)(Object)c);
            }
            return found.ToArray();
        }

        /// <summary>A copy of the object (of a GameObject, with its whole hierarchy), placed where the original is.</summary>
        public static Object Instantiate(Object original)
        {
            return Cloner.Clone(original);
        }
    }
}
