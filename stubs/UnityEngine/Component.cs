// Stand-in for the Unity engine's Component: the owner object, component lookups, and the Awake/OnEnable/OnDisable/OnDestroy life cycle.
namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_gameObject;
        internal bool m_awakeSent;
        internal bool m_live;
        internal bool m_startSent;

        public GameObject gameObject
        {
            get { return m_gameObject; }
        }

        public Transform transform
        {
            get { return m_gameObject.transform; }
        }

        public string tag
        {
            get { return m_gameObject.tag; }
            set { m_gameObject.tag = value; }
        }

        public override string name
        {
            get { return m_gameObject.name; }
            set { m_gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return m_gameObject.GetComponent<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return m_gameObject.GetComponentsInChildren<T>(includeInactive);
        }

        /// <summary>
        /// Ancestors are searched whether or not their objects are active, unlike Unity, where
        /// GetComponentInParent with no argument returns only components on active objects.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default(T);
        }

        internal virtual bool IsEnabled
        {
            get { return true; }
        }

        // Awake on the first time the object is active, then OnEnable/OnDisable as the live state changes.
        internal void UpdateState()
        {
            if (m_destroyed)
            {
                return;
            }
            if (!m_awakeSent && m_gameObject.activeInHierarchy)
            {
                m_awakeSent = true;
                Messages.Send(this, "Awake");
            }
            bool live = !m_destroyed && IsEnabled && m_gameObject.activeInHierarchy;
            if (live != m_live)
            {
                m_live = live;
                Messages.Send(this, live ? "OnEnable" : "OnDisable");
            }
        }

        internal override void DestroyNow()
        {
            if (m_live)
            {
                m_live = false;
                Messages.Send(this, "OnDisable");
            }
            if (m_awakeSent)
            {
                Messages.Send(this, "OnDestroy");
            }
            m_gameObject.m_components.Remove(this);
            m_destroyed = true;
        }
    }
}
