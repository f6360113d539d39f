// Stand-in for the Unity engine's AnimationClip: a named clip that records the time it was last sampled at.
namespace UnityEngine
{
    public class AnimationClip : Object
    {
        public float sampledTime { get; private set; } = -1f;

        public void SampleAnimation(GameObject go, float time)
        {
            sampledTime = time;
        }
    }
}
