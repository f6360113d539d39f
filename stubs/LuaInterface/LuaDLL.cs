// Replaces ToLua's LuaDLL over KeraLua: the raw stack calls the wraps use; checks throw LuaException instead of raising Lua errors.
using System;
using KeraLua;

namespace LuaInterface
{
    public static class LuaDLL
    {
        public static void lua_pushboolean(IntPtr L, bool value)
        {
            LuaState.Get(L).LuaOf(L).PushBoolean(value);
        }

        public static void lua_pushinteger(IntPtr L, long value)
        {
            LuaState.Get(L).LuaOf(L).PushInteger(value);
        }

        public static void lua_pushstring(IntPtr L, string value)
        {
            LuaState.Get(L).LuaOf(L).PushString(value);
        }

        public static double lua_tonumber(IntPtr L, int pos)
        {
            return LuaState.Get(L).LuaOf(L).ToNumber(pos);
        }

        public static double luaL_checknumber(IntPtr L, int pos)
        {
            Lua l = LuaState.Get(L).LuaOf(L);
            if (!l.IsNumber(pos))
            {
                throw new LuaException(string.Format("bad argument #{0} (number expected, got {1})", pos, l.TypeName(pos)));
            }
            return l.ToNumber(pos);
        }

        public static bool luaL_checkboolean(IntPtr L, int pos)
        {
            Lua l = LuaState.Get(L).LuaOf(L);
            if (!l.IsBoolean(pos))
            {
                throw new LuaException(string.Format("bad argument #{0} (boolean expected, got {1})", pos, l.TypeName(pos)));
            }
            return l.ToBoolean(pos);
        }

        // Returns the error marker and the message; the Lua closure around the callback then calls error().
        public static int toluaL_exception(IntPtr L, Exception e)
        {
            return toluaL_exception(L, e, e, null);
        }

        public static int toluaL_exception(IntPtr L, Exception e, object o, string msg)
        {
            LuaState state = LuaState.Get(L);
            Lua l = state.LuaOf(L);
            l.RawGetInteger(LuaRegistry.Index, state.markRef);
            l.PushString(o == null ? msg : e.Message);
            return 2;
        }
    }
}
