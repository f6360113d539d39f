// Replaces the Unity engine's player loop: the host steps frames (Start, Update, coroutines, Invokes, LateUpdate, camera render
// messages), sends application pause and quit, and clears the scene between runs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class EngineLoop
    {
        private class Pending
        {
            public MonoBehaviour owner;
            public IEnumerator routine;
            public int frame;
            public string method;
            public double due;
        }

        private static List<Pending> s_routines = new List<Pending>();
        private static List<Pending> s_invokes = new List<Pending>();
        private static int s_frame;

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator routine)
        {
            Pending p = new Pending();
            p.owner = owner;
            p.routine = routine;
            p.frame = s_frame;
            if (Resume(p))
            {
                s_routines.Add(p);
            }
        }

        private static bool Resume(Pending p)
        {
            try
            {
                // Each resume moves the routine one step per frame, whatever it yielded, so a
                // yielded WaitForSeconds or other instruction waits only one frame here, unlike
                // Unity, which waits as the instruction asks.
                return p.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                return false;
            }
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay)
        {
            Pending p = new Pending();
            p.owner = owner;
            p.method = method;
            p.due = Time.s_time + delay;
            s_invokes.Add(p);
        }

        public static void Step(float deltaTime)
        {
            s_frame++;
            Time.deltaTime = deltaTime;
            Time.s_time += deltaTime;

            foreach (MonoBehaviour b in Behaviours())
            {
                if (b.m_live && !b.m_startSent)
                {
                    b.m_startSent = true;
                    Messages.Send(b, "Start");
                }
            }
            Broadcast(Behaviours(), "Update", true);

            // A routine is resumed from the frame after the one it started in, while its script is enabled and active.
            foreach (Pending p in s_routines.ToArray())
            {
                // A routine pauses while its script is disabled or its object is inactive, and
                // goes on once it is live again. In Unity, disabling the script leaves a coroutine
                // running, and deactivating the object stops it for good.
                if (p.owner.m_destroyed || (p.owner.m_live && p.frame < s_frame && !Resume(p)))
                {
                    s_routines.Remove(p);
                }
            }
            // Invokes fire even on inactive objects and disabled scripts.
            foreach (Pending p in s_invokes.ToArray())
            {
                if (p.owner.m_destroyed)
                {
                    s_invokes.Remove(p);
                }
                else if (p.due <= Time.s_time)
                {
                    s_invokes.Remove(p);
                    Messages.Send(p.owner, p.method);
                }
            }
            Broadcast(Behaviours(), "LateUpdate", true);

            foreach (Camera cam in Camera.allCameras)
            {
                List<MonoBehaviour> scripts = new List<MonoBehaviour>(cam.gameObject.GetComponents<MonoBehaviour>());
                RenderTexture source = new RenderTexture(Screen.width, Screen.height);
                RenderTexture destination = new RenderTexture(Screen.width, Screen.height);
                Broadcast(scripts, "OnPreCull", false);
                Broadcast(scripts, "OnPreRender", false);
                Broadcast(scripts, "OnPostRender", false);
                Broadcast(scripts, "OnRenderImage", false, source, destination);
            }
        }

        private static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in GameObject.s_all.ToArray())
            {
                foreach (Component c in go.m_components)
                {
                    if (c is MonoBehaviour)
                    {
                        list.Add((MonoBehaviour)c);
                    }
                }
            }
            return list;
        }

        private static void Broadcast(List<MonoBehaviour> scripts, string message, bool startedOnly, params object[] args)
        {
            foreach (MonoBehaviour b in scripts)
            {
                if (b.m_live && (b.m_startSent || !startedOnly))
                {
                    Messages.Send(b, message, args);
                }
            }
        }

        public static void ApplicationPause(bool pause)
        {
            foreach (GameObject go in GameObject.s_all.ToArray())
            {
                go.SendMessage("OnApplicationPause", pause);
            }
        }

        public static void ApplicationQuit()
        {
            foreach (GameObject go in GameObject.s_all.ToArray())
            {
                go.SendMessage("OnApplicationQuit");
            }
        }

        public static void Clear()
        {
            foreach (GameObject go in GameObject.s_all.ToArray())
            {
                if (ReferenceEquals(go.transform.parent, null))
                {
                    Object.DestroyImmediate(go);
                }
            }
            GameObject.s_all.Clear();
            s_routines.Clear();
            s_invokes.Clear();
            Time.s_time = 0;
            Time.deltaTime = 0f;
        }
    }
}
