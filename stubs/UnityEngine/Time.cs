// Stand-in for the Unity engine's Time: the frame's deltaTime and the game time, advanced by EngineLoop.Step.
namespace UnityEngine
{
    public static class Time
    {
        // Kept in double so that many small steps add up without drift; Invoke compares against it.
        internal static double s_time;

        public static float deltaTime { get; internal set; }

        public static float time
        {
            get { return (float)s_time; }
        }
    }
}
