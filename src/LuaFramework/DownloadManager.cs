/*
 * A Manager subclass that adds no members, so it behaves just as Manager does.
 */
namespace LuaFramework {
    public class DownloadManager : Manager {
    }
}
