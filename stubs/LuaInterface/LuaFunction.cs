// Replaces ToLua's LuaFunction over KeraLua: protected calls of a referenced Lua function; errors are logged, not thrown.
using System.Collections.Generic;
using KeraLua;

namespace LuaInterface
{
    public class LuaFunction : LuaBaseRef
    {
        // Stack tops saved by BeginPCall, so a call made while another is running keeps its own frame.
        readonly Stack<int> tops = new Stack<int>();

        internal LuaFunction(LuaState state, int reference) : base(state, reference)
        {
        }

        public void BeginPCall()
        {
            Lua l = state.L;
            tops.Push(l.GetTop());
            l.RawGetInteger(LuaRegistry.Index, state.tracebackRef);
            l.RawGetInteger(LuaRegistry.Index, reference);
        }

        public void Push(object o)
        {
            state.Push(state.L, o);
        }

        public void PCall()
        {
            Invoke();
        }

        bool Invoke()
        {
            Lua l = state.L;
            int errFunc = tops.Peek() + 1;
            if (l.PCall(l.GetTop() - errFunc - 1, -1, errFunc) == LuaStatus.OK)
            {
                return true;
            }
            Debugger.LogError(l.ToString(-1, false));
            return false;
        }

        public void EndPCall()
        {
            state.L.SetTop(tops.Pop());
        }

        public void Call()
        {
            BeginPCall();
            Invoke();
            EndPCall();
        }

        public void Call<T1, T2>(T1 arg1, T2 arg2)
        {
            BeginPCall();
            Push(arg1);
            Push(arg2);
            Invoke();
            EndPCall();
        }

        public void Call<T1, T2, T3>(T1 arg1, T2 arg2, T3 arg3)
        {
            BeginPCall();
            Push(arg1);
            Push(arg2);
            Push(arg3);
            Invoke();
            EndPCall();
        }

        // The function's results, or null when it raised an error (logged).
        public object[] LazyCall(params object[] args)
        {
            BeginPCall();
            int first = tops.Peek() + 2;
            if (args != null)
            {
                foreach (object arg in args)
                {
                    Push(arg);
                }
            }
            object[] results = null;
            if (Invoke())
            {
                Lua l = state.L;
                results = new object[l.GetTop() - first + 1];
                for (int i = 0; i < results.Length; i++)
                {
                    results[i] = state.ToObject(l, first + i);
                }
            }
            EndPCall();
            return results;
        }
    }
}
