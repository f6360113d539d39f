/*
 * Gives one shared T per closed type, built by T's parameterless constructor.
 */
namespace LuaFramework{
public class Singleton<T> where T : new() {
    protected Singleton() {
    }
    protected static T instance = new T();
    public static T Instance {
        get { return instance; }
    }
}
}
