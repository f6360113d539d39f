/*
 * Derives from Manager without adding any fields or methods.
 */
namespace LuaFramework {
    public class SoundManager : Manager {
    }
}
