/*
 * Adds no members to Manager, so it acts as a plain Manager.
 */
namespace LuaFramework {
    public class TimerManager : Manager {
    }
}
