using System;
using System.IO;
using LuaFramework;
using LuaInterface;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Does the engine's part for the tests: a cleared scene, the game started as Main starts it, and Lua read back.
/// </summary>
public static class TestGame
{
    public static GameObject Scene;

    public static LuaState Start()
    {
        EngineLoop.Clear();
        Application.persistentDataPath = AppContext.BaseDirectory.TrimEnd('/');
        // AppFacade.StartUp removes its command once it has run; a new scene starts the game again.
        AppFacade.Instance.RegisterCommand(NotiConst.START_UP, typeof(StartUpCommand));
        Scene = new GameObject("GameManager");
        Scene.AddComponent<Main>();
        Scene.AddComponent<SDKReceiver>();
        EngineLoop.Step(0.02f);
        EngineLoop.Step(0.02f);
        return LuaHelper.GetLuaManager().GetLuaState();
    }

    public static object Eval(string expression)
    {
        LuaState lua = LuaHelper.GetLuaManager().GetLuaState();
        lua.DoString("function TestEval() return " + expression + " end");
        return lua.GetFunction("TestEval").LazyCall()[0];
    }

    public static string CaptureLog(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return log.ToString();
    }

    public static void AssertNear(Vector3 expected, Vector3 actual)
    {
        Assert.True(Vector3.Distance(expected, actual) < 0.001f, "expected " + expected + " but was " + actual);
    }

    public static void Steps(int count, float deltaTime)
    {
        for (int i = 0; i < count; i++)
        {
            EngineLoop.Step(deltaTime);
        }
    }

    /// <summary>
    /// A GameObject whose components get their fields before Awake, as a loaded scene gives them.
    /// </summary>
    public static GameObject Inactive(string name)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        return go;
    }
}
