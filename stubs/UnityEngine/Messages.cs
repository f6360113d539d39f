// Stand-in for the Unity engine's message dispatch: finds a script method by name on the runtime type (most derived declaration first, any access) and calls it.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        private const BindingFlags Declared = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        private static Dictionary<Type, Dictionary<string, MethodInfo>> s_cache = new Dictionary<Type, Dictionary<string, MethodInfo>>();

        private static MethodInfo Find(Type type, string name)
        {
            lock (s_cache)
            {
                Dictionary<string, MethodInfo> methods;
                if (!s_cache.TryGetValue(type, out methods))
                {
                    methods = new Dictionary<string, MethodInfo>();
                    s_cache[type] = methods;
                }
                MethodInfo found;
                if (!methods.TryGetValue(name, out found))
                {
                    for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    {
                        foreach (MethodInfo m in t.GetMethods(Declared))
                        {
                            if (m.Name == name)
                            {
                                found = m;
                                break;
                            }
                        }
                    }
                    methods[name] = found;
                }
                return found;
            }
        }

        // Only scripts get messages. Arguments the method does not take are dropped, missing ones are null;
        // an exception is logged and does not reach the caller.
        internal static void Send(Component target, string name, params object[] args)
        {
            if (!(target is MonoBehaviour))
            {
                return;
            }
            MethodInfo method = Find(target.GetType(), name);
            if (method == null)
            {
                return;
            }
            object[] values = new object[method.GetParameters().Length];
            for (int i = 0; i < values.Length && args != null && i < args.Length; i++)
            {
                values[i] = args[i];
            }
            try
            {
                method.Invoke(target, values);
            }
            catch (Exception e)
            {
                Debug.LogError(e is TargetInvocationException ? e.InnerException : e);
            }
        }
    }
}
