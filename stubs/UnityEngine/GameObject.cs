// Stand-in for the Unity engine's GameObject: the scene's objects, their components, activation and SendMessage.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class GameObject : Object
    {
        // Every live object in the scene, children included, in creation order.
        internal static List<GameObject> s_all = new List<GameObject>();

        internal List<Component> m_components = new List<Component>();
        private Transform m_transform;
        private bool m_activeSelf = true;
        public int layer;
        public string tag = "Untagged";

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            m_transform = new Transform();
            m_transform.m_gameObject = this;
            m_components.Add(m_transform);
            s_all.Add(this);
        }

        public Transform transform
        {
            get { return m_transform; }
        }

        public bool activeSelf
        {
            get { return m_activeSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                Transform parent = m_transform.parent;
                return m_activeSelf && (ReferenceEquals(parent, null) || parent.gameObject.activeInHierarchy);
            }
        }

        public void SetActive(bool value)
        {
            if (m_activeSelf != value)
            {
                m_activeSelf = value;
                Refresh();
            }
        }

        public void SetActiveRecursively(bool state)
        {
            SetActiveSelfDeep(state);
            Refresh();
        }

        private void SetActiveSelfDeep(bool state)
        {
            m_activeSelf = state;
            foreach (Transform child in m_transform.m_children)
            {
                child.gameObject.SetActiveSelfDeep(state);
            }
        }

        // Brings every component of this object and its descendants up to date with the activation state.
        internal void Refresh()
        {
            foreach (Component c in m_components.ToArray())
            {
                c.UpdateState();
            }
            foreach (Transform child in m_transform.m_children.ToArray())
            {
                child.gameObject.Refresh();
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        internal Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(required.m_type) == null)
                {
                    AddComponent(required.m_type);
                }
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            c.m_gameObject = this;
            m_components.Add(c);
            c.UpdateState();
            return c;
        }

        internal Component GetComponent(Type type)
        {
            foreach (Component c in m_components)
            {
                if (type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_components)
            {
                if (c is T)
                {
                    return (T)(object)c;
                }
            }
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            Collect(list, true, false);
            return list.ToArray();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> list = new List<T>();
            Collect(list, includeInactive, true);
            return list.ToArray();
        }

        private void Collect<T>(List<T> list, bool includeInactive, bool children)
        {
            if (!includeInactive && !activeInHierarchy)
            {
                return;
            }
            foreach (Component c in m_components)
            {
                if (c is T)
                {
                    list.Add((T)(object)c);
                }
            }
            if (children)
            {
                foreach (Transform child in m_transform.m_children)
                {
                    child.gameObject.Collect(list, includeInactive, true);
                }
            }
        }

        // Calls the named method on every MonoBehaviour of the object, with value when the method takes an argument.
        public void SendMessage(string methodName, object value = null)
        {
            // A name that no script method has is silently ignored here, while Unity's SendMessage
            // logs a "no receiver" error by default.
            foreach (Component c in m_components.ToArray())
            {
                if (!c.m_destroyed)
                {
                    Messages.Send(c, methodName, value);
                }
            }
        }

        internal override void DestroyNow()
        {
            foreach (Component c in m_components.ToArray())
            {
                if (!(c is Transform))
                {
                    c.DestroyNow();
                }
            }
            foreach (Transform child in m_transform.m_children.ToArray())
            {
                DestroyImmediate(child.gameObject);
            }
            m_transform.Detach();
            m_transform.m_destroyed = true;
            s_all.Remove(this);
            m_destroyed = true;
        }
    }
}
