/*
 * Bridges Unity MonoBehaviour messages to Lua functions stored in an LBBInfo. The info arrives
 * either through SetInfo or, during Awake, from the static LBBFactory.TmpInfo, which Awake then
 * clears. Each message calls its Lua function only if both the info and that function are present.
 * Most messages pass the GameObject, and trigger messages pass the Collider. OnDestroy runs the
 * Lua callback and then disposes the info.
 */
using System;
using UnityEngine;
using LuaInterface;

namespace LuaFramework
{
    public class LuaBaseBehaviour : Base
    {
        /// <summary>
        /// The info is not serialized, so a component that is loaded or cloned starts with no info
        /// until Awake or SetInfo provides one.
        /// </summary>
        [NonSerialized]
        internal LBBInfo m_info = null;
        /// <summary>
        /// A public string, so Unity serializes it. LuaComponent relies on a name set this way in
        /// Awake.
        /// </summary>
        public string CompName = string.Empty;

        internal void SetInfo(LBBInfo info)
        {
            m_info = info;
        }

        /// <summary>
        /// Virtual so that LuaComponent can take its info from Lua instead of from the factory.
        /// </summary>
        protected virtual void Awake()
        {
            // Info already set wins. Otherwise the pending factory info is taken once and TmpInfo
            // is cleared even when it was null, so no other component can pick it up later.
            if (m_info == null)
            {
                m_info = LBBFactory.TmpInfo;
                if (m_info != null)
                {
                    CompName = m_info.CompName;
                }
                LBBFactory.TmpInfo = null;
            }

            if (m_info != null && m_info.OnAwake != null)
            {
                LuaFunction func = m_info.OnAwake;
                func.BeginPCall();
                func.Push(gameObject);
                func.PCall();
                func.EndPCall();
            }
        }

        protected void Start()
        {
            if (m_info != null && m_info.OnStart != null)
            {
                LuaFunction func = m_info.OnStart;
                func.BeginPCall();
                func.Push(gameObject);
                func.PCall();
                func.EndPCall();
            }
        }

        protected void OnEnable()
        {
            if (m_info != null && m_info.OnEnable != null)
            {
                LuaFunction func = m_info.OnEnable;
                func.BeginPCall();
                func.Push(gameObject);
                func.PCall();
                func.EndPCall();
            }
        }

        protected void OnDisable()
        {
            if (m_info != null && m_info.OnDisable != null)
            {
                LuaFunction func = m_info.OnDisable;
                func.BeginPCall();
                func.Push(gameObject);
                func.PCall();
                func.EndPCall();
            }
        }

        /// <summary>
        /// The Lua callback runs before the info is disposed, because disposing releases the
        /// functions. Setting the info to null makes later messages skip their callbacks.
        /// </summary>
        protected void OnDestroy()
        {
            if (m_info != null && m_info.OnDestroy != null)
            {
                LuaFunction func = m_info.OnDestroy;
                func.BeginPCall();
                func.Push(gameObject);
                func.PCall();
                func.EndPCall();
            }

            if (m_info != null)
            {
                m_info.Dispose();
                m_info = null;
            }
        }

        protected void OnBecameInvisible()
        {
            if (m_info != null && m_info.OnBecameInvisible != null)
            {
                LuaFunction func = m_info.OnBecameInvisible;
                func.BeginPCall();
                func.Push(gameObject);
                func.PCall();
                func.EndPCall();
            }
        }

        protected void OnBecameVisible()
        {
            if (m_info != null && m_info.OnBecameVisible != null)
            {
                LuaFunction func = m_info.OnBecameVisible;
                func.BeginPCall();
                func.Push(gameObject);
                func.PCall();
                func.EndPCall();
            }
        }

        protected void OnTriggerEnter(Collider other)
        {
            if (m_info != null && m_info.OnTriggerEnter != null)
            {
                LuaFunction func = m_info.OnTriggerEnter;
                func.BeginPCall();
                // Trigger callbacks receive the other Collider instead of the GameObject.
                func.Push(other);
                func.PCall();
                func.EndPCall();
            }
        }

        protected void OnTriggerExit(Collider other)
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

        protected void OnAnimationClipFinish()
        {
            if (m_info != null && m_info.OnAnimationClipFinish != null)
            {
                LuaFunction func = m_info.OnAnimationClipFinish;
                // Called with no arguments, through Call instead of the BeginPCall and PCall
                // sequence used by the other messages.
                func.Call();
            }
        }
    }
}
