// Stand-in for the Unity engine's script attributes and serialization hooks: ContextMenu, ExecuteInEditMode, RequireComponent, AddComponentMenu, SerializeField, ISerializationCallbackReceiver.
using System;

namespace UnityEngine
{
    public class ContextMenu : Attribute
    {
        public ContextMenu(string itemName)
        {
        }
    }

    public class ExecuteInEditMode : Attribute
    {
    }

    // AddComponent adds the required type first when the object lacks one.
    public class RequireComponent : Attribute
    {
        internal Type m_type;

        public RequireComponent(Type requiredComponent)
        {
            m_type = requiredComponent;
        }
    }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }

    public class SerializeField : Attribute
    {
    }

    public interface ISerializationCallbackReceiver
    {
        void OnBeforeSerialize();

        void OnAfterDeserialize();
    }
}
