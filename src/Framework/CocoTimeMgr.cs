using UnityEngine;

namespace Framework {
    /// <summary>
    /// The game clock, advanced once a frame by Main.
    /// </summary>
    public static class CocoTimeMgr {
        public static float GameTime { get; private set; }

        public static void Tick() {
            GameTime += Time.deltaTime;
        }
    }
}
