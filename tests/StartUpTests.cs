/*
 * Starts the framework through its Main component and the AppFacade command and manager registry,
 * then checks that startup, application pause and quit, commands, socket dispatch and native SDK
 * messages reach C# handlers or Lua. Lua handlers are defined with DoString before each event and
 * the results are read back from Lua globals with TestGame.Eval.
 */
using System.Collections.Generic;
using System.Threading;
using Framework;
using LuaFramework;
using LuaInterface;
using UnityEngine;
using Xunit;

/// <summary>
/// Keeps the last message it executed in a static field, so tests can read what SendMessageCommand
/// delivered.
/// </summary>
public class RecordingCommand : ControllerCommand
{
    public static IMessage Last;

    public override void Execute(IMessage message)
    {
        Last = message;
    }
}

public class StartUpTests
{
    [Fact]
    public void StartUpAddsTheManagersNextFrameAndRunsLuaMain()
    {
        EngineLoop.Clear();
        // Points persistent data at the test output folder, with any trailing slash removed.
        Application.persistentDataPath = System.AppContext.BaseDirectory.TrimEnd('/');
        AppFacade.Instance.RegisterCommand(NotiConst.START_UP, typeof(StartUpCommand));
        GameObject scene = new GameObject("GameManager");
        scene.AddComponent<Main>();

        // The first frame only logs the current thread; no LuaManager exists yet.
        string log = TestGame.CaptureLog(() => EngineLoop.Step(0.02f));
        Assert.True(LuaHelper.GetLuaManager() == null);
        Assert.Contains("Current Thread: ", log);

        float gameTime = CocoTimeMgr.GameTime;
        // The second frame adds the managers and starts Lua, and game time advances by the 0.5 s
        // step, compared to three decimal places.
        log = TestGame.CaptureLog(() => EngineLoop.Step(0.5f));
        Assert.Equal(gameTime + 0.5f, CocoTimeMgr.GameTime, 3);
        Assert.Contains("Main: Lua started", log);

        // Every manager sits on the one GameObject that holds the LuaManager.
        GameObject holder = LuaHelper.GetLuaManager().gameObject;
        Assert.Same(holder, AppFacade.Instance.GetManager<SoundManager>(ManagerName.Sound).gameObject);
        Assert.Same(holder, AppFacade.Instance.GetManager<TimerManager>(ManagerName.Timer).gameObject);
        Assert.Same(holder, AppFacade.Instance.GetManager<NetworkManager>(ManagerName.Network).gameObject);
        Assert.Same(holder, AppFacade.Instance.GetManager<ThreadManager>(ManagerName.Thread).gameObject);
        Assert.Same(holder, AppFacade.Instance.GetManager<ObjectPoolManager>(ManagerName.ObjectPool).gameObject);
        Assert.Same(holder, AppFacade.Instance.GetManager<DownloadManager>(ManagerName.Download).gameObject);
        Assert.Same(holder, AppFacade.Instance.GetManager<GameManager>(ManagerName.Game).gameObject);
        Assert.Same(holder, AppFacade.Instance.GetManager<UnityAdsManager>(ManagerName.UnityAds).gameObject);
        // Adding under a name already registered returns the existing manager; an unknown name
        // gives null.
        Assert.Same(LuaHelper.GetLuaManager(), AppFacade.Instance.AddManager<LuaManager>(ManagerName.Lua));
        Assert.Null(AppFacade.Instance.GetManager<LuaManager>("NoSuchManager"));
    }

    [Fact]
    public void PauseAndQuitReachLuaAndTheLogIsWritten()
    {
        LuaState lua = TestGame.Start();
        lua.DoString("calls = {} function Utils.OnApplicationPause(p) table.insert(calls, tostring(p)) end " +
            "function Utils.OnApplicationQuit() table.insert(calls, 'quit') end");

        // The pause flag reaches Lua as true, and a warning logged before quitting appears in the
        // output captured during quit.
        EngineLoop.ApplicationPause(true);
        LogMgr.Log(LogType.Warning, "left over");
        string log = TestGame.CaptureLog(EngineLoop.ApplicationQuit);

        Assert.Equal("true,quit", TestGame.Eval("table.concat(calls, ',')"));
        Assert.Contains("[Warning] left over", log);
    }

    [Fact]
    public void CommandRunsWithItsMessageUntilRemoved()
    {
        RecordingCommand.Last = null;
        AppFacade.Instance.RegisterCommand("Record", typeof(RecordingCommand));
        AppFacade.Instance.SendMessageCommand("Record", 42);

        Assert.Equal("Record", RecordingCommand.Last.Name);
        Assert.Equal(42, RecordingCommand.Last.Body);
        Assert.Null(RecordingCommand.Last.Type);
        // Body comes through as given and Type stays null when none is passed; ToString lists all
        // three on separate lines.
        Assert.Equal("Notification Name: Record\nBody:42\nType:null", RecordingCommand.Last.ToString());

        RecordingCommand.Last = null;
        // After removal, neither the removed name nor one never registered records anything or
        // throws.
        AppFacade.Instance.RemoveMultiCommand("Record");
        AppFacade.Instance.SendMessageCommand("Record", 1);
        AppFacade.Instance.SendMessageCommand("NoSuchCommand", 1);
        Assert.Null(RecordingCommand.Last);
    }

    [Fact]
    public void SocketMessageReachesLuaNetworkOnSocket()
    {
        LuaState lua = TestGame.Start();
        lua.DoString("function Network.OnSocket(id, buffer) socketId, socketBuffer = id, buffer end");
        ByteBuffer buffer = new ByteBuffer(new byte[] { 1, 2, 3 });

        // A null body does not call Network.OnSocket, so socketId stays nil.
        AppFacade.Instance.SendMessageCommand(NotiConst.DISPATCH_MESSAGE, null);
        Assert.Null(TestGame.Eval("socketId"));

        // A KeyValuePair body is split into id and buffer; the id arrives as a Lua number and the
        // buffer as the same object.
        AppFacade.Instance.SendMessageCommand(NotiConst.DISPATCH_MESSAGE, new KeyValuePair<int, ByteBuffer>(7, buffer));
        Assert.Equal(7.0, TestGame.Eval("socketId"));
        Assert.Same(buffer, TestGame.Eval("socketBuffer"));
    }

    [Fact]
    public void NativeMessagesFromAnotherThreadReachLuaInOrderOnUpdate()
    {
        LuaState lua = TestGame.Start();
        lua.DoString("received = {} function OnRecvNativeMsg(msg) " +
            "if msg == 'bad' then error('bad message') end table.insert(received, msg) end");
        SDKReceiver receiver = TestGame.Scene.GetComponent<SDKReceiver>();

        // Messages sent from another thread are queued: nothing reaches Lua until the next step,
        // and the error raised for 'bad' does not stop 'two' being delivered.
        Thread device = new Thread(() =>
        {
            receiver.OnRecvNativeMsg("one");
            receiver.OnRecvNativeMsg("bad");
            receiver.OnRecvNativeMsg("two");
        });
        device.Start();
        device.Join();
        Assert.Equal("", TestGame.Eval("table.concat(received, ',')"));

        EngineLoop.Step(0.02f);
        Assert.Equal("one,two", TestGame.Eval("table.concat(received, ',')"));

        // With no Lua handler left, the next step logs the message as OnRecvNativeMsgPrint along
        // with a warning.
        lua.DoString("OnRecvNativeMsg = nil");
        TestGame.Scene.SendMessage("OnRecvNativeMsg", "lost");
        string log = TestGame.CaptureLog(() => EngineLoop.Step(0.02f));
        Assert.Contains("OnRecvNativeMsgPrint = lost", log);
        Assert.Contains("[Warning]", log);
    }
}
