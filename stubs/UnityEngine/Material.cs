// Stand-in for the Unity engine's Material: the properties its shader declares, color ("_Color"), texture offsets and scales, render queue.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        private HashSet<string> m_properties;
        private Dictionary<string, Vector2> m_offsets;
        private Dictionary<string, Vector2> m_scales;
        /// <summary>
        /// Unity logs an error when color is used on a material without "_Color", but here color
        /// works anyway.
        /// </summary>
        public Color color = new Color(1f, 1f, 1f, 1f);
        /// <summary>
        /// This value is fixed at 2000 here, while Unity takes it from the shader unless it is set.
        /// </summary>
        public int renderQueue = 2000;

        public Material(params string[] properties)
        {
            m_properties = new HashSet<string>(properties);
            m_offsets = new Dictionary<string, Vector2>();
            m_scales = new Dictionary<string, Vector2>();
        }

        public Material(Material source)
        {
            name = source.name;
            m_properties = new HashSet<string>(source.m_properties);
            m_offsets = new Dictionary<string, Vector2>(source.m_offsets);
            m_scales = new Dictionary<string, Vector2>(source.m_scales);
            color = source.color;
            renderQueue = source.renderQueue;
        }

        public bool HasProperty(string name)
        {
            return m_properties.Contains(name);
        }

        public Vector2 GetTextureOffset(string name)
        {
            Vector2 value;
            return m_offsets.TryGetValue(name, out value) ? value : new Vector2(0f, 0f);
        }

        public void SetTextureOffset(string name, Vector2 value)
        {
            m_offsets[name] = value;
        }

        public Vector2 GetTextureScale(string name)
        {
            Vector2 value;
            return m_scales.TryGetValue(name, out value) ? value : new Vector2(1f, 1f);
        }

        public void SetTextureScale(string name, Vector2 value)
        {
            m_scales[name] = value;
        }
    }
}
