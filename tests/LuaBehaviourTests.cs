/*
 * Drives the Lua-backed behaviour components through the stub engine loop and checks which engine
 * messages reach Lua, in what order and with how many arguments, by reading a call log kept in
 * Lua. EventComponent forwards messages to methods of a Lua instance table built by its New
 * function. LuaBaseBehaviour and LuaRenderBehaviour forward each callback to its own Lua function.
 * LuaComponent binds a Lua table by name at Awake and keeps its key/value pairs through the
 * serialization callbacks.
 */
using System;
using System.Collections.Generic;
using LuaFramework;
using LuaInterface;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;
using Object = UnityEngine.Object;

public class LuaBehaviourTests
{
    /// <summary>
    /// Record(label) returns a Lua function that appends the label followed by its argument count
    /// to the global calls table, so 'Awake1' means Awake got one argument and 'Clip0' none; calls
    /// is looked up on each call, so resetting it keeps existing recorders working.
    /// </summary>
    const string Recorder = "calls = {} function Record(label) " +
        "return function(...) table.insert(calls, label .. select('#', ...)) end end";

    static LuaFunction Record(LuaState lua, string label)
    {
        return (LuaFunction)lua.GetFunction("Record").LazyCall(label)[0];
    }

    static object Calls()
    {
        return TestGame.Eval("table.concat(calls, ',')");
    }

    [Fact]
    public void EventComponentForwardsMessagesToTheLuaTable()
    {
        LuaState lua = TestGame.Start();
        lua.DoString("Hero = {} Hero.__index = Hero " +
            "function Hero.New(go, comp) return setmetatable({ calls = {} }, Hero) end " +
            "function Hero:Awake(go, comp) table.insert(self.calls, 'Awake') end " +
            "function Hero:Start(go) table.insert(self.calls, 'Start') end " +
            "function Hero:Update(go) table.insert(self.calls, 'Update') end " +
            "function Hero:OnTriggerEnter(other) table.insert(self.calls, 'Trigger') end " +
            "function Hero:OnCollisionEnter(other) table.insert(self.calls, 'Collision') end " +
            "function Hero:OnPointerDown(go, data) table.insert(self.calls, 'Down') end " +
            "function HeroCalls(hero) return table.concat(hero.calls, ',') end");
        GameObject go = new GameObject("hero");
        GameObject other = new GameObject("other");

        // Add returns the table that Hero.New produced; one 0.02 s step then runs Awake, Start and
        // Update in that order.
        LuaTable hero = EventComponent.Add(go, (LuaTable)TestGame.Eval("Hero"), false);
        EngineLoop.Step(0.02f);
        go.SendMessage("OnTriggerEnter", other.AddComponent<Collider>());
        go.SendMessage("OnCollisionEnter", new Collision(other));
        go.GetComponent<EventComponent>().OnPointerDown(new PointerEventData());

        Assert.Equal("Awake,Start,Update,Trigger,Collision,Down", lua.GetFunction("HeroCalls").LazyCall(hero)[0]);
        Assert.Same(hero, EventComponent.Get(go));

        lua.DoString("Ghost = { New = function(go, comp) end }");
        GameObject ghost = new GameObject("ghost");
        // When New returns nil, Add returns null and leaves no EventComponent on the object.
        Assert.Null(EventComponent.Add(ghost, (LuaTable)TestGame.Eval("Ghost"), false));
        Assert.True(ghost.GetComponent<EventComponent>() == null);
    }

    static LuaFunction[] Records(LuaState lua, params string[] labels)
    {
        return Array.ConvertAll(labels, label => Record(lua, label));
    }

    [Fact]
    public void LuaBaseBehaviourForwardsTheLifecycleAndIsReplacedUnderTheSameName()
    {
        LuaState lua = TestGame.Start();
        lua.DoString(Recorder);
        GameObject go = new GameObject("node");
        Renderer renderer = go.AddComponent<MeshRenderer>();
        string[] labels = { "Awake", "Start", "Enable", "Disable", "Destroy", "Invisible", "Visible", "Clip", "Enter", "Exit" };

        LuaFunction[] f = Records(lua, labels);
        // The ten functions follow the order of labels, so each logged label names the callback
        // slot it was bound to.
        LuaBaseBehaviour first = LBBFactory.AddLuaBaseComponent(go, "door", f[0], f[1], f[2], f[3], f[4], f[5], f[6], f[7], f[8], f[9]);
        EngineLoop.Step(0.02f);
        renderer.isVisible = false;
        renderer.isVisible = true;
        go.SendMessage("OnTriggerEnter", go.AddComponent<Collider>());
        go.SendMessage("OnTriggerExit", go.GetComponent<Collider>());
        go.SendMessage("OnAnimationClipFinish", "open");
        // Enable runs before Start, and the clip callback gets no arguments even though 'open' was
        // sent.
        Assert.Equal("Awake1,Enable1,Start1,Invisible1,Visible1,Enter1,Exit1,Clip0", Calls());

        lua.DoString("calls = {}");
        f = Records(lua, labels);
        LuaBaseBehaviour second = LBBFactory.AddLuaBaseComponent(go, "door", f[0], f[1], f[2], f[3], f[4], f[5], f[6], f[7], f[8], f[9]);
        // Adding under an existing name disables and destroys the old component before the new one
        // wakes, so one LuaBaseBehaviour remains and it is the one returned for 'door'.
        Assert.Equal("Disable1,Destroy1,Awake1,Enable1", Calls());
        Assert.True(first == null);
        Assert.Same(second, LBBFactory.GetLuaBaseComponent(go, "door"));
        Assert.Single(go.GetComponents<LuaBaseBehaviour>());
    }

    [Fact]
    public void LuaRenderBehaviourForwardsTheCameraCallbacks()
    {
        LuaState lua = TestGame.Start();
        lua.DoString(Recorder);
        GameObject go = new GameObject("camera");
        go.AddComponent<Camera>();
        LuaFunction[] f = Records(lua, "Awake", "Start", "Enable", "Disable", "Destroy", "Invisible", "Visible", "Clip",
            "Enter", "Exit", "RenderImage", "PreRender", "PostRender", "PreCull");

        // Fourteen functions: the ten base callbacks followed by RenderImage, PreRender,
        // PostRender and PreCull.
        LRBFactory.AddLuaRenderBehaviour(go, "post", f[0], f[1], f[2], f[3], f[4], f[5], f[6], f[7], f[8], f[9], f[10], f[11], f[12], f[13]);
        // A LuaRenderBehaviour given no functions must add nothing to the log.
        new GameObject("plain").AddComponent<LuaRenderBehaviour>();
        EngineLoop.Step(0.02f);
        go.SendMessage("OnAnimationClipFinish", "open");
        Object.DestroyImmediate(go);

        // Unlike LuaBaseBehaviour, Enable gets no arguments here and the clip callback gets one;
        // one step fires PreCull, PreRender, PostRender and then RenderImage with two arguments.
        Assert.Equal("Awake1,Enable0,Start0,PreCull0,PreRender0,PostRender0,RenderImage2,Clip1,Disable0,Destroy0", Calls());
    }

    [Fact]
    public void LuaComponentAwakeBindsThroughLuaThenRunsOnAwake()
    {
        LuaState lua = TestGame.Start();
        lua.DoString(Recorder + " Door = { OnAwake = Record('Awake'), OnStart = Record('Start') }");
        // The object starts inactive so CompName is set before Awake, which runs on
        // SetActive(true) and finds the Door table by that name.
        GameObject go = TestGame.Inactive("door");
        LuaComponent comp = go.AddComponent<LuaComponent>();
        comp.CompName = "Door";

        go.SetActive(true);
        EngineLoop.Step(0.02f);
        Assert.Equal("Awake1,Start1", Calls());
    }

    [Fact]
    public void LuaComponentKeysAndObjectsSurviveSerialization()
    {
        EngineLoop.Clear();
        Material material = new Material();
        AnimationCurve curve = new AnimationCurve();
        LuaComponent comp = new GameObject("node").AddComponent<LuaComponent>();
        comp.keys = new string[] { "hp", "alive", "speed", "name", "pos", "tint", "curve", "mat", "path", "none", "slots" };
        comp.objects = new object[] { 5, true, 1.5f, "door", new Vector3(1, 2, 3), new Color(1, 0, 0, 1), curve, material,
            new List<Vector2> { new Vector2(1, 2) }, null, new List<Material> { null, material } };

        // Two passes check that data rebuilt by OnAfterDeserialize serializes again unchanged;
        // clearing keys and objects in between makes the result come only from the serialized
        // state.
        for (int i = 0; i < 2; i++)
        {
            comp.OnBeforeSerialize();
            comp.keys = null;
            comp.objects = null;
            comp.OnAfterDeserialize();
        }

        // The 'none' pair is dropped because its value is null, lists come back as object arrays,
        // and a null inside a list is kept.
        Assert.Equal(new string[] { "hp", "alive", "speed", "name", "pos", "tint", "curve", "mat", "path", "slots" }, comp.keys);
        Assert.Equal(new object[] { 5, true, 1.5f, "door", new Vector3(1, 2, 3), new Color(1, 0, 0, 1), curve, material,
            new object[] { new Vector2(1, 2) }, new object[] { null, material } }, comp.objects);
    }
}
