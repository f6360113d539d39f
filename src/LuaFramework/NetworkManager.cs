/*
 * Adds nothing to Manager; its behaviour is Manager's own.
 */
namespace LuaFramework {
    public class NetworkManager : Manager {
    }
}
