/*
 * Lazily created singleton facade that registers StartUpCommand for the START_UP notice when the
 * framework initializes; StartUp sends that notice once and then removes its command registration.
 */
using UnityEngine;

public class AppFacade : Facade {
    private static AppFacade _instance;

    public AppFacade() {
    }

    public static AppFacade Instance {
        get {
            if (_instance == null) {
                _instance = new AppFacade();
            }
            return _instance;
        }
    }

    /// <summary>
    /// 初始化
    /// </summary>
    protected override void InitFramework() {
        base.InitFramework();
        //这里注册命令
        RegisterCommand(NotiConst.START_UP, typeof(StartUpCommand));
    }

    public void StartUp() {
        //启动框架
        SendMessageCommand(NotiConst.START_UP, null);
        //移除多命令
        RemoveMultiCommand(NotiConst.START_UP);
    }
}
