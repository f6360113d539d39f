/*
 * Creates and finds LuaBaseBehaviour components on a GameObject, telling them apart by a name
 * string, and gives each one a set of Lua functions for Unity lifecycle events.
 * AddLuaBaseComponent first removes any component with the same name. It then packs the callbacks
 * into an LBBInfo and hands that info to the new component through the static TmpInfo, which the
 * component's Awake reads.
 */
using System;
using UnityEngine;
using LuaInterface;
using Object = UnityEngine.Object;

namespace LuaFramework
{
    public class LBBFactory
    {
        /// <summary>
        /// Holds the info for the component being added. LuaBaseBehaviour.Awake takes it and sets
        /// it back to null.
        /// </summary>
        internal static LBBInfo TmpInfo = null;

        public static LuaBaseBehaviour AddLuaBaseComponent(GameObject obj, string compName, LuaFunction onAwake, LuaFunction onStart, LuaFunction onEnable, LuaFunction onDisable, LuaFunction onDestroy, LuaFunction onBecameInvisible, LuaFunction onBecameVisible, LuaFunction onAnimationClipFinish, LuaFunction onTriggerEnter, LuaFunction onTriggerExit)
        {
            if (obj == null)
            {
                return null;
            }

            // The lookup also matches derived components such as LuaComponent and
            // LuaRenderBehaviour, so only one component per name remains on the object. The old
            // one is removed at once, not at the end of the frame.
            LuaBaseBehaviour tmpLBB = GetLuaBaseComponent(obj, compName);
            if (tmpLBB != null)
            {
                Object.DestroyImmediate(tmpLBB);
            }

            LBBInfo info = new LBBInfo();
            info.Obj = obj;
            info.CompName = compName;
            info.OnAwake = onAwake;
            info.OnStart = onStart;
            info.OnEnable = onEnable;
            info.OnDisable = onDisable;
            info.OnDestroy = onDestroy;
            info.OnBecameInvisible = onBecameInvisible;
            info.OnBecameVisible = onBecameVisible;
            info.OnAnimationClipFinish = onAnimationClipFinish;
            info.OnTriggerEnter = onTriggerEnter;
            info.OnTriggerExit = onTriggerExit;

            // This must be set before AddComponent. On an active object, Unity runs Awake inside
            // AddComponent, before SetInfo can be called. SetInfo then stores the same info again.
            TmpInfo = info;
            LuaBaseBehaviour lbb = obj.AddComponent<LuaBaseBehaviour>();
            lbb.SetInfo(info);
            lbb.CompName = compName;

            return lbb;
        }

        public static LuaBaseBehaviour GetLuaBaseComponent(GameObject obj, string compName)
        {
            if (obj == null)
            {
                return null;
            }

            // Returns the first component whose CompName is equal by value to compName, or null if
            // none match.
            LuaBaseBehaviour[] coms = obj.GetComponents<LuaBaseBehaviour>();
            foreach (LuaBaseBehaviour com in coms)
            {
                if (com.CompName == compName)
                {
                    return com;
                }
            }

            return null;
        }
    }
}
