// Replaces ToLua's ToLua helpers over KeraLua: moving C# values to and from the Lua stack behind a callback's pointer.
using System;
using KeraLua;

namespace LuaInterface
{
    public static class ToLua
    {
        public static void Push(IntPtr L, object o)
        {
            LuaState state = LuaState.Get(L);
            state.Push(state.LuaOf(L), o);
        }

        public static void PushObject(IntPtr L, object o)
        {
            Push(L, o);
        }

        public static void PushValue(IntPtr L, ValueType v)
        {
            Push(L, v);
        }

        public static object ToObject(IntPtr L, int pos)
        {
            LuaState state = LuaState.Get(L);
            return state.ToObject(state.LuaOf(L), pos);
        }

        // nil gives null; any other value must be of the type.
        public static object CheckObject(IntPtr L, int pos, Type t)
        {
            object o = ToObject(L, pos);
            if (o == null && LuaState.Get(L).LuaOf(L).IsNoneOrNil(pos) || t.IsInstanceOfType(o))
            {
                return o;
            }
            throw ArgError(L, pos, t.FullName, o);
        }

        public static T CheckObject<T>(IntPtr L, int pos)
        {
            return (T)CheckObject(L, pos, typeof(T));
        }

        public static string CheckString(IntPtr L, int pos)
        {
            Lua l = LuaState.Get(L).LuaOf(L);
            LuaType type = l.Type(pos);
            if (type == LuaType.String || type == LuaType.Number)
            {
                return l.ToString(pos, false);
            }
            if (type != LuaType.Nil && type != LuaType.None)
            {
                throw ArgError(L, pos, "string", null);
            }
            return null;
        }

        public static LuaFunction CheckLuaFunction(IntPtr L, int pos)
        {
            Lua l = LuaState.Get(L).LuaOf(L);
            LuaType type = l.Type(pos);
            if (type == LuaType.Function)
            {
                return (LuaFunction)ToObject(L, pos);
            }
            if (type != LuaType.Nil && type != LuaType.None)
            {
                throw ArgError(L, pos, "function", null);
            }
            return null;
        }

        static LuaException ArgError(IntPtr L, int pos, string expected, object got)
        {
            string gotName = got != null ? got.GetType().FullName : LuaState.Get(L).LuaOf(L).TypeName(pos);
            return new LuaException(string.Format("bad argument #{0} ({1} expected, got {2})", pos, expected, gotName));
        }

        // Replaces the value a userdata holds, for value types changed by a setter.
        public static void SetBack(IntPtr L, int pos, object value)
        {
            LuaState state = LuaState.Get(L);
            state.SetObject(state.LuaOf(L), pos, value);
        }

        public static void CheckArgsCount(IntPtr L, int count)
        {
            int top = LuaState.Get(L).LuaOf(L).GetTop();
            if (top != count)
            {
                throw new LuaException(string.Format("no overload for method takes '{0}' arguments", top));
            }
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int op_ToString(IntPtr L)
        {
            object o = ToObject(L, 1);
            LuaState.Get(L).LuaOf(L).PushString(o != null ? o.ToString() : "null");
            return 1;
        }

        // __eq of enums and unregistered types: value equality.
        internal static int op_Equals(IntPtr L)
        {
            object a = ToObject(L, 1);
            object b = ToObject(L, 2);
            LuaState.Get(L).LuaOf(L).PushBoolean(a == null ? b == null : a.Equals(b));
            return 1;
        }
    }
}
