/*
 * Holds a GameObject, a component name and Lua callbacks for lifecycle, visibility,
 * animation-finish and trigger events; Dispose releases each callback that is set and clears its
 * field.
 */
using UnityEngine;
using System.Timers;
using LuaInterface;

namespace LuaFramework {
    class LBBInfo {
        public GameObject Obj;
        public string CompName;
        public LuaFunction OnAwake;
        public LuaFunction OnStart;
        public LuaFunction OnEnable;
        public LuaFunction OnDisable;
        public LuaFunction OnDestroy;
        public LuaFunction OnBecameInvisible;
        public LuaFunction OnBecameVisible;
        public LuaFunction OnAnimationClipFinish;
        public LuaFunction OnTriggerEnter;
        public LuaFunction OnTriggerExit;

        /// <summary>
        /// Taking the field by reference lets the helper null it after disposing, so calling
        /// Dispose twice leaves every field null and disposes nothing again.
        /// </summary>
        private void ReleaseLuaFunc(ref LuaFunction func)
        {
            if (func != null)
            {
                func.Dispose();
                func = null;
            }
        }

        public void Dispose()
        {
            ReleaseLuaFunc(ref OnAwake);
            ReleaseLuaFunc(ref OnStart);
            ReleaseLuaFunc(ref OnEnable);
            ReleaseLuaFunc(ref OnDisable);
            ReleaseLuaFunc(ref OnDestroy);
            ReleaseLuaFunc(ref OnBecameInvisible);
            ReleaseLuaFunc(ref OnBecameVisible);
            ReleaseLuaFunc(ref OnAnimationClipFinish);
            ReleaseLuaFunc(ref OnTriggerEnter);
            ReleaseLuaFunc(ref OnTriggerExit);
        }
    }
}
