/*
 * Base command whose Execute does nothing unless a subclass overrides it.
 */
using UnityEngine;
/// <summary>
/// 控制器基类。
/// </summary>

public class ControllerCommand : ICommand {

    public ControllerCommand() {
    }

    public virtual void Execute(IMessage message) {

    }
}
