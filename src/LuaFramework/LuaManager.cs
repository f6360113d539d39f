/*
 * Until InitStart runs, GetLuaState returns null, which callers test to see whether Lua has
 * started; CallFunction then calls a function found by global or dotted name.
 */
using LuaInterface;

namespace LuaFramework {
    public class LuaManager : Manager {
        private LuaState lua;

        /// <summary>
        /// Makes the Lua state, registers the bindings and runs Main.lua's Main().
        /// </summary>
        public void InitStart() {
            lua = new LuaState();
            LuaBinder.Bind(lua);
            // Added before DoFile so Main.lua, and the files it requires, are found under
            // AppConst.LuaRootDir.
            lua.AddSearchPath(AppConst.LuaRootDir);
            lua.DoFile("Main.lua");
            CallFunction("Main");
        }

        public LuaState GetLuaState() {
            return lua;
        }

        public object[] CallFunction(string funcName, params object[] args) {
            LuaFunction func = lua.GetFunction(funcName, false);
            if (func == null) {
                return null;
            }
            object[] results = func.LazyCall(args);
            func.Dispose();
            return results;
        }
    }
}
