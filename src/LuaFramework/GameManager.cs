namespace LuaFramework {
    public class GameManager : Manager {
        /// <summary>
        /// AppConst.UpdateMode is off, so there is nothing to extract or download: Lua starts at once.
        /// </summary>
        public void StartUp() {
            LuaHelper.GetLuaManager().InitStart();
        }
    }
}
