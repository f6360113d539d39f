using LuaFramework;

/// <summary>
/// The IView implementation.
/// </summary>
public class View : Base, IView
{
    /// <summary>
    /// Ignores every message unless a subclass overrides it.
    /// </summary>
    public virtual void OnMessage(IMessage message)
    {
    }
}
