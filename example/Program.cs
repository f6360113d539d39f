// Does the engine's part for the start command: loads the scene, steps frames through the engine stand-in's loop and
// delivers what the device and the network would. The Lua scripts print each call they get.
using System.Collections.Generic;
using System.Text;
using LuaFramework;
using UnityEngine;

public class Program
{
    public static void Main()
    {
        GameObject scene = new GameObject("GameManager");
        scene.AddComponent<LuaFramework.Main>();
        scene.AddComponent<SDKReceiver>();

        for (int frame = 0; frame < 10 && (LuaHelper.GetLuaManager() == null || LuaHelper.GetLuaManager().GetLuaState() == null); frame++)
        {
            EngineLoop.Step(1f / 60);
        }

        scene.SendMessage("OnRecvNativeMsg", "{\"event\":\"login\",\"code\":0}");
        EngineLoop.Step(1f / 60);

        ByteBuffer buffer = new ByteBuffer(Encoding.UTF8.GetBytes("hello"));
        AppFacade.Instance.SendMessageCommand(NotiConst.DISPATCH_MESSAGE, new KeyValuePair<int, ByteBuffer>(1001, buffer));
        EngineLoop.Step(1f / 60);

        EngineLoop.ApplicationPause(true);
        EngineLoop.ApplicationPause(false);
        EngineLoop.ApplicationQuit();
    }
}
