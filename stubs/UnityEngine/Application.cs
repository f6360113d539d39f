// Stand-in for the Unity engine's Application: the data folders, settable by the host (defaults under the current directory).
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        private static string s_dataPath;
        private static string s_persistentDataPath;

        public static string dataPath
        {
            get { return s_dataPath ?? Directory.GetCurrentDirectory() + "/Assets"; }
            set { s_dataPath = value; }
        }

        public static string persistentDataPath
        {
            get { return s_persistentDataPath ?? Directory.GetCurrentDirectory(); }
            set { s_persistentDataPath = value; }
        }
    }
}
