// Stand-in for the Unity engine's Transform: the hierarchy, local and world position and rotation (no scale), LookAt and RotateAround.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        private Transform m_parent;
        internal List<Transform> m_children = new List<Transform>();
        private Vector3 m_localPosition;
        private Quaternion m_localRotation = Quaternion.identity;

        // Setting the parent keeps the world position and rotation, and updates what is active.
        public Transform parent
        {
            get { return m_parent; }
            set
            {
                Vector3 worldPosition = position;
                Quaternion worldRotation = rotation;
                Detach();
                m_parent = value;
                if (!ReferenceEquals(value, null))
                {
                    value.m_children.Add(this);
                }
                position = worldPosition;
                rotation = worldRotation;
                gameObject.Refresh();
            }
        }

        internal void Detach()
        {
            if (!ReferenceEquals(m_parent, null))
            {
                m_parent.m_children.Remove(this);
            }
            m_parent = null;
        }

        public Vector3 localPosition
        {
            get { return m_localPosition; }
            set { m_localPosition = value; }
        }

        public Quaternion localRotation
        {
            get { return m_localRotation; }
            set { m_localRotation = value; }
        }

        public Vector3 position
        {
            get
            {
                if (ReferenceEquals(m_parent, null))
                {
                    return m_localPosition;
                }
                return m_parent.position + m_parent.rotation * m_localPosition;
            }
            set
            {
                if (ReferenceEquals(m_parent, null))
                {
                    m_localPosition = value;
                }
                else
                {
                    m_localPosition = Quaternion.Inverse(m_parent.rotation) * (value - m_parent.position);
                }
            }
        }

        public Quaternion rotation
        {
            get
            {
                if (ReferenceEquals(m_parent, null))
                {
                    return m_localRotation;
                }
                return m_parent.rotation * m_localRotation;
            }
            set
            {
                if (ReferenceEquals(m_parent, null))
                {
                    m_localRotation = value;
                }
                else
                {
                    m_localRotation = Quaternion.Inverse(m_parent.rotation) * value;
                }
            }
        }

        public Vector3 localEulerAngles
        {
            get { return m_localRotation.eulerAngles; }
            set { m_localRotation = Quaternion.Euler(value); }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        // Turns the forward axis (+Z) toward the target, keeping world up as up.
        public void LookAt(Transform target)
        {
            rotation = Quaternion.LookRotation(target.position - position, Vector3.up);
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion turn = Quaternion.AngleAxis(angle, axis);
            position = point + turn * (position - point);
            rotation = turn * rotation;
        }
    }
}
