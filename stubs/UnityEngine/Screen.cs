// Stand-in for the Unity engine's Screen: a size and safe area the host sets (default 1920x1080, safe area the whole screen).
namespace UnityEngine
{
    public static class Screen
    {
        private static bool s_safeAreaSet;
        private static Rect s_safeArea;

        public static int width { get; set; } = 1920;

        public static int height { get; set; } = 1080;

        // Until the host sets one, the safe area is the whole screen.
        public static Rect safeArea
        {
            get { return s_safeAreaSet ? s_safeArea : new Rect(0f, 0f, width, height); }
            set
            {
                s_safeArea = value;
                s_safeAreaSet = true;
            }
        }
    }
}
