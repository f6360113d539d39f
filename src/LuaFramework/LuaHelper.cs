/*
 * Gets the Lua manager from AppFacade; null until one has been added.
 */
namespace LuaFramework {
    public static class LuaHelper {
        public static LuaManager GetLuaManager() {
            return AppFacade.Instance.GetManager<LuaManager>(ManagerName.Lua);
        }
    }
}
