// Stand-in for the Unity engine's Animation: one clip that plays by name and stops; there are no curves to run.
namespace UnityEngine
{
    public class Animation : Behaviour
    {
        public AnimationClip clip;

        public bool isPlaying { get; private set; }

        public bool Play(string animation)
        {
            if (clip == null || clip.name != animation)
            {
                return false;
            }
            isPlaying = true;
            return true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }
}
