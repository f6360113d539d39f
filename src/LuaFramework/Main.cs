using System;
using System.Collections;
using System.Security.Cryptography;
using Framework;
using LuaFramework;
using Debugger = LuaInterface.Debugger;
using UnityEngine;
using System.Collections.Generic;
using System.Diagnostics;
using ICSharpCode.SharpZipLib.Zip;
using Object = UnityEngine.Object;
using System.Threading;

namespace LuaFramework {
    public class Main : MonoBehaviour {
        /// <summary>
        /// 是否初始化成功
        /// </summary>
        public bool inited = false;

        /// <summary>
        /// 当前实例化到该类
        /// </summary>
        private static Main Inst;

        void Start() {
            Inst = this;
#if UNITY_ANDROID || UNITY_IOS
            BuglyAgent.EnableExceptionHandler();
#endif
            LogMgr.CreateInst();

            AppFacade.Instance.StartUp();   //启动游戏

            LogMgr.Log(LogType.Log, "Current Thread: " + Thread.CurrentThread.ManagedThreadId);
        }

        void Update() {
            CocoTimeMgr.Tick();
            LogMgr.Update();
        }

        /// <summary>
        /// 应用程序退出事件
        /// </summary>
        void OnApplicationQuit() {
            LogMgr.OnApplicationQuit();
            Util.CallMethod("Utils", "OnApplicationQuit");    //交给Lua去完成
        }
        /// <summary>
        /// 暂停事件
        /// </summary>
        /// <param name="pause"></param>
        void OnApplicationPause(bool pause) {
            Util.CallMethod("Utils", "OnApplicationPause", pause);    //交给Lua去完成
        }

        public static void CallNextFrame(Func<IEnumerator> cb) {
            if (Inst != null) {
                Inst.StartCoroutine(cb());
            }
        }
    }
}
