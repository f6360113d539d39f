// Stand-in for the Unity engine's Renderer and MeshRenderer: materials, sorting order, and a visibility the host sets.
namespace UnityEngine
{
    public class Renderer : Component
    {
        private Material m_own;
        private bool m_visible = true;
        public int sortingOrder;

        public Material sharedMaterial { get; set; }

        // The first use copies the shared material; from then on the copy is the renderer's material.
        public Material material
        {
            get
            {
                if (!ReferenceEquals(sharedMaterial, null) && !ReferenceEquals(sharedMaterial, m_own))
                {
                    m_own = new Material(sharedMaterial);
                    sharedMaterial = m_own;
                }
                return sharedMaterial;
            }
        }

        public bool isVisible
        {
            get { return m_visible; }
            set
            {
                if (m_visible != value)
                {
                    m_visible = value;
                    gameObject.SendMessage(value ? "OnBecameVisible" : "OnBecameInvisible");
                }
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }
}
