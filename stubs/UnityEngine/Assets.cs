// Stand-in for the Unity engine's asset and effect types the scripts only hold: ScriptableObject, AnimationCurve, RenderTexture, ParticleSystem.
namespace UnityEngine
{
    public class ScriptableObject : Object
    {
    }

    public class AnimationCurve
    {
    }

    public class RenderTexture : Object
    {
        public RenderTexture(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public int width { get; private set; }

        public int height { get; private set; }
    }

    public class ParticleSystem : Component
    {
    }
}
