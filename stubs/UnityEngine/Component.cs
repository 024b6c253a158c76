// Stand-in of the Unity engine, written for this game: Component (a part of a GameObject) and
// Behaviour (a component that can be enabled and disabled).

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_GameObject;
        internal bool m_Awoken;
        internal bool m_Dying;

        public GameObject gameObject { get { return m_GameObject; } }
        public Transform transform { get { return m_GameObject.transform; } }

        public override string name
        {
            get { return m_GameObject.name; }
            set { m_GameObject.name = value; }
        }

        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return m_GameObject.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return m_GameObject.GetComponentInParent<T>(); }

        /// <summary>Raises Awake the first time the object is active, then the enable state callbacks.</summary>
        internal void Refresh()
        {
            if (m_Destroyed || m_GameObject.m_Asset) return;
            if (!m_Awoken && !m_Dying && m_GameObject.activeInHierarchy)
            {
                m_Awoken = true;
                Awaken();
            }
            var behaviour = this as Behaviour;
            if (behaviour != null) behaviour.RefreshLive();
        }

        /// <summary>Awake; engine parts that act on it override this.</summary>
        internal virtual void Awaken() { }

        internal virtual void RaiseDestroy() { }

        internal override void DestroyNow(bool callbacks)
        {
            if (m_Destroyed || m_Dying) return;
            if (this is Transform)
            {
                Debug.LogError("Destroying the Transform component is not permitted.");
                return;
            }
            m_Dying = true;
            if (callbacks)
            {
                Refresh();
                RaiseDestroy();
            }
            m_GameObject.m_Components.Remove(this);
            m_Destroyed = true;
        }
    }

    public class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;
        internal bool m_Live;   // OnEnable was raised and OnDisable not since

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                Refresh();
            }
        }

        internal void RefreshLive()
        {
            bool live = m_Awoken && !m_Dying && !m_Destroyed && m_Enabled && m_GameObject.activeInHierarchy;
            if (live == m_Live) return;
            m_Live = live;
            OnLiveChanged(live);
        }

        internal virtual void OnLiveChanged(bool live) { }
    }
}
