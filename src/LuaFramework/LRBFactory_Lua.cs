/*
 * Extends the Lua component binding with four camera render callbacks. LRBInfo adds those
 * callbacks to the base info. LRBFactory adds a LuaRenderBehaviour in the same way LBBFactory adds
 * a base component: it removes any component with the same name, then passes the info through the
 * static _tempInfo so that Awake can pick it up during AddComponent. LuaRenderBehaviour forwards
 * each Unity message it receives to the matching Lua function, if one is set. On destroy it
 * releases the info, so later messages find nothing to call.
 */
using System;
using UnityEngine;
using LuaInterface;
using Object = UnityEngine.Object;

namespace LuaFramework
{
    /// <summary>
    /// Carries the lifecycle callbacks from LBBInfo plus the four render callbacks. Any callback
    /// left null is skipped by LuaRenderBehaviour.
    /// </summary>
    internal class LRBInfo : LBBInfo
    {
        public LuaFunction OnRenderImage;
        public LuaFunction OnPreRender;
        public LuaFunction OnPostRender;
        public LuaFunction OnPreCull;

        /// <summary>
        /// The field is taken by ref, so the field itself is set to null. A second call on the same
        /// field then does nothing.
        /// </summary>
        private void ReleaseLuaFunc(ref LuaFunction func)
        {
            if (func != null)
            {
                func.Dispose();
                func = null;
            }
        }

        /// <summary>
        /// Hides the base Dispose instead of overriding it. This version runs only when the
        /// reference is typed as LRBInfo, as it is in LuaRenderBehaviour.OnDestroy. It disposes the
        /// base part first, then the four render callbacks.
        /// </summary>
        new public void Dispose()
        {
            base.Dispose();
            ReleaseLuaFunc(ref OnRenderImage);
            ReleaseLuaFunc(ref OnPreRender);
            ReleaseLuaFunc(ref OnPostRender);
            ReleaseLuaFunc(ref OnPreCull);
        }
    }

    public class LRBFactory
    {
        /// <summary>
        /// Holds the info for the LuaRenderBehaviour being added. Awake takes it and resets it to
        /// null.
        /// </summary>
        internal static LRBInfo _tempInfo = null;

        public static LuaRenderBehaviour AddLuaRenderBehaviour(GameObject go, string compName, LuaFunction onAwake, LuaFunction onStart, LuaFunction onEnable, LuaFunction onDisable, LuaFunction onDestroy, LuaFunction onBecameInvisible, LuaFunction onBecameVisible, LuaFunction onAnimationClipFinish, LuaFunction onTriggerEnter, LuaFunction onTriggerExit, LuaFunction onRenderImage, LuaFunction onPreRender, LuaFunction onPostRender, LuaFunction onPreCull)
        {
            if (go == null)
            {
                return null;
            }

            // Only LuaRenderBehaviour components are searched here, so a plain LuaBaseBehaviour
            // with the same name is left in place.
            LuaRenderBehaviour tmpLBB = GetLuaRenderBehaviour(go, compName);
            if (tmpLBB != null)
            {
                Object.DestroyImmediate(tmpLBB);
            }

            LRBInfo info = new LRBInfo();
            info.Obj = go;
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
            info.OnRenderImage = onRenderImage;
            info.OnPreRender = onPreRender;
            info.OnPostRender = onPostRender;
            info.OnPreCull = onPreCull;

            // This must be set before AddComponent because Awake runs inside that call on an
            // active object, before SetInfo is reached.
            _tempInfo = info;
            LuaRenderBehaviour lbb = go.AddComponent<LuaRenderBehaviour>();
            lbb.SetInfo(info);
            lbb.CompName = compName;

            return lbb;
        }

        public static LuaRenderBehaviour GetLuaRenderBehaviour(GameObject go, string compName)
        {
            if (go == null)
            {
                return null;
            }

            // Returns the first render component whose CompName matches by value, or null.
            LuaRenderBehaviour[] coms = go.GetComponents<LuaRenderBehaviour>();
            foreach (var com in coms)
            {
                if (com.CompName == compName)
                {
                    return com;
                }
            }

            return null;
        }
    }

    /// <summary>
    /// Declares its own LRBInfo field and its own message methods under the base names. These
    /// methods read only this field and never the base LBBInfo field.
    /// </summary>
    public class LuaRenderBehaviour : LuaBaseBehaviour
    {
        LRBInfo m_info;

        internal void SetInfo(LRBInfo info)
        {
            m_info = info;
        }

        /// <summary>
        /// Unity passes the source and destination render textures, and both are pushed to Lua in
        /// that order.
        /// </summary>
        void OnRenderImage(RenderTexture source, RenderTexture destination)
        {
            if (m_info != null && m_info.OnRenderImage != null)
            {
                LuaFunction func = m_info.OnRenderImage;
                func.BeginPCall();
                func.Push(source);
                func.Push(destination);
                func.PCall();
                func.EndPCall();
            }
        }

        void OnPreRender()
        {
            if (m_info != null && m_info.OnPreRender != null)
            {
                LuaFunction func = m_info.OnPreRender;
                func.BeginPCall();
                func.PCall();
                func.EndPCall();
            }
        }
        void OnPostRender()
        {
            if (m_info != null && m_info.OnPostRender != null)
            {
                LuaFunction func = m_info.OnPostRender;
                func.BeginPCall();
                func.PCall();
                func.EndPCall();
            }
        }

        void OnPreCull()
        {
            if (m_info != null && m_info.OnPreCull != null)
            {
                LuaFunction func = m_info.OnPreCull;
                func.BeginPCall();
                func.PCall();
                func.EndPCall();
            }
        }

        /// <summary>
        /// Info set through SetInfo wins; otherwise the pending factory info is taken once and
        /// cleared, so a later component cannot reuse it.
        /// </summary>
        void Awake()
        {
            if (m_info == null)
            {
                m_info = LRBFactory._tempInfo;
                if (m_info != null)
                {
                    CompName = m_info.CompName;
                }
                LRBFactory._tempInfo = null;
            }

            if (m_info != null && m_info.OnAwake != null)
            {
                LuaFunction func = m_info.OnAwake;
                func.BeginPCall();
                // Awake is the only method here that passes the GameObject. The other callbacks in
                // this class receive no arguments, except the trigger and animation callbacks,
                // which receive their own event data.
                func.Push(gameObject);
                func.PCall();
                func.EndPCall();
            }
        }

        void Start()
        {
            if (m_info != null && m_info.OnStart != null)
            {
                LuaFunction func = m_info.OnStart;
                func.BeginPCall();
                func.PCall();
                func.EndPCall();
            }
        }

        void OnEnable()
        {
            if (m_info != null && m_info.OnEnable != null)
            {
                LuaFunction func = m_info.OnEnable;
                func.BeginPCall();
                func.PCall();
                func.EndPCall();
            }
        }

        void OnDisable()
        {
            if (m_info != null && m_info.OnDisable != null)
            {
                LuaFunction func = m_info.OnDisable;
                func.BeginPCall();
                func.PCall();
                func.EndPCall();
            }
        }

        /// <summary>
        /// The Lua callback runs first, while its function is still alive. After that the info is
        /// disposed and cleared, so any later message skips every callback.
        /// </summary>
        void OnDestroy()
        {
            if (m_info != null && m_info.OnDestroy != null)
            {
                LuaFunction func = m_info.OnDestroy;
                func.BeginPCall();
                func.PCall();
                func.EndPCall();
            }

            if (m_info != null)
            {
                m_info.Dispose();
                m_info = null;
            }
        }

        void OnBecameInvisible()
        {
            if (m_info != null && m_info.OnBecameInvisible != null)
            {
                LuaFunction func = m_info.OnBecameInvisible;
                func.BeginPCall();
                func.PCall();
                func.EndPCall();
            }
        }

        void OnBecameVisible()
        {
            if (m_info != null && m_info.OnBecameVisible != null)
            {
                LuaFunction func = m_info.OnBecameVisible;
                func.BeginPCall();
                func.PCall();
                func.EndPCall();
            }
        }

        void OnTriggerEnter(Collider other)
        {
            if (m_info != null && m_info.OnTriggerEnter != null)
            {
                LuaFunction func = m_info.OnTriggerEnter;
                func.BeginPCall();
                // The collider that entered is the only argument the Lua function receives.
                func.Push(other);
                func.PCall();
                func.EndPCall();
            }
        }

        void OnTriggerExit(Collider other)
        {
            if (m_info != null && m_info.OnTriggerExit != null)
            {
                LuaFunction func = m_info.OnTriggerExit;
                func.BeginPCall();
                func.Push(other);
                func.PCall();
                func.EndPCall();
            }
        }

        void OnAnimationClipFinish(string aniName)
        {
            if (m_info != null && m_info.OnAnimationClipFinish != null)
            {
                LuaFunction func = m_info.OnAnimationClipFinish;
                func.BeginPCall();
                // The clip name string is passed to Lua, unlike the base class, which calls its
                // function with no arguments.
                func.Push(aniName);
                func.PCall();
                func.EndPCall();
            }
        }
    }
}
