using UnityEngine;

namespace LuaFramework {
    public class Util {
        /// <summary>
        /// The folder the game's data is read from, ending in "/".
        /// </summary>
        public static string DataPath {
            get {
                return Application.persistentDataPath + "/";
            }
        }

        /// <summary>
        /// Calls the Lua function module.func; null while Lua has not started or when there is no such function.
        /// </summary>
        public static object[] CallMethod(string module, string func, params object[] args) {
            LuaManager luaMgr = LuaHelper.GetLuaManager();
            if (luaMgr == null) {
                return null;
            }
            return luaMgr.CallFunction(module + "." + func, args);
        }
    }
}
