/*
 * Receives strings from the native side and holds them in a fixed-size ring buffer of 100. Each
 * Update drains the buffer on Unity's main thread and passes every message to the global Lua
 * function OnRecvNativeMsg.
 */
using UnityEngine;
using System.Threading;
using LuaInterface;
using LuaFramework;
using DisruptorUnity3d;

public class SDKReceiver : MonoBehaviour {

    public static int code = 0;
    /// <summary>
    /// Static, so all SDKReceiver instances share one queue.
    /// </summary>
    private static RingBuffer<string> MsgQueue = new RingBuffer<string>(100);

    void Start () {
    }

	void Update() {
        ExecuteMsg();
    }

    public void OnRecvNativeMsg(string msg) {
        EnqueueMsg(msg);
    }

    // 测试用
    public void OnSafeCheck(string msg) {
    }

    public void EnqueueMsg(string msg) {
        SDKReceiver.MsgQueue.Enqueue(msg);
    }

    public void DequeueMsg() {
        string msg = SDKReceiver.MsgQueue.Dequeue();
        Debug.Log("OnRecvNativeMsgPrint = " + msg);

        LuaState  luaState = LuaHelper.GetLuaManager().GetLuaState();
        LuaFunction func = luaState.GetFunction("OnRecvNativeMsg", true);
        // If the Lua function is missing, the message is only logged.
        if (func != null) {
            func.BeginPCall();
            func.Push(msg);
            func.PCall();
            func.EndPCall();
        }

        LogMgr.Log(LogType.Log, "OnRecvNativeMsg Thread: " + Thread.CurrentThread.ManagedThreadId);
    }

    // 在主线程中将消息交给lua处理
    public void ExecuteMsg()
    {
        // Processes everything queued so far within the same frame.
        while (SDKReceiver.MsgQueue.Count > 0)
        {
            DequeueMsg();
        }
    }
}
