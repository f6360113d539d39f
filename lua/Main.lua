-- The Lua entry points the C# framework calls by name.

Network = {}
Utils = {}
LBBManager = {}

function Main()
    print("Main: Lua started")
end

function Network.OnSocket(id, buffer)
    print("Network.OnSocket", id, buffer)
end

function Utils.OnApplicationPause(pause)
    print("Utils.OnApplicationPause", pause)
end

function Utils.OnApplicationQuit()
    print("Utils.OnApplicationQuit")
end

function OnRecvNativeMsg(msg)
    print("OnRecvNativeMsg", msg)
end

-- Binds the component to the functions of the global table named like the component.
function LBBManager.OnLuaComponentAwake(comp, name)
    print("LBBManager.OnLuaComponentAwake", name)
    local class = _G[name]
    if class == nil then
        return
    end
    LuaFramework.LuaComponent.Bind(comp, name, class.OnAwake, class.OnStart, class.OnEnable, class.OnDisable,
        class.OnDestroy, class.OnBecameInvisible, class.OnBecameVisible, class.OnAnimationClipFinish,
        class.OnTriggerEnter, class.OnTriggerExit)
end
