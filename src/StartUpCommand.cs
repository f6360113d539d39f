/*
 * Handles the start-up notification by handing DoCommand to Main.CallNextFrame. DoCommand yields
 * once, then registers SocketCommand for dispatched messages, adds each manager under its
 * ManagerName key and starts the game manager. GameManager is fetched back only after every
 * manager has been added, so StartUp runs with the other managers already in place.
 */
using UnityEngine;
using System.Collections;
using LuaFramework;
using System.Collections.Generic;

public class StartUpCommand : ControllerCommand {

    public StartUpCommand() : base() { }

    public override void Execute(IMessage message) {
        Main.CallNextFrame(DoCommand);
    }

    private IEnumerator DoCommand() {
        yield return 1;
        AppFacade.Instance.RegisterCommand(NotiConst.DISPATCH_MESSAGE, typeof(SocketCommand));
        AppFacade.Instance.AddManager<LuaManager>(ManagerName.Lua);
        AppFacade.Instance.AddManager<SoundManager>(ManagerName.Sound);
        AppFacade.Instance.AddManager<TimerManager>(ManagerName.Timer);
        AppFacade.Instance.AddManager<NetworkManager>(ManagerName.Network);
        AppFacade.Instance.AddManager<ThreadManager>(ManagerName.Thread);
        AppFacade.Instance.AddManager<ObjectPoolManager>(ManagerName.ObjectPool);
        AppFacade.Instance.AddManager<DownloadManager>(ManagerName.Download);
        AppFacade.Instance.AddManager<GameManager>(ManagerName.Game);
        AppFacade.Instance.AddManager<UnityAdsManager>(ManagerName.UnityAds);

        GameManager gameManager = AppFacade.Instance.GetManager<GameManager>(ManagerName.Game);
        gameManager.StartUp();
    }
}
