// Replaces ToLua's TypeChecker: whether a stack slot holds a value of an enum.
using System;

namespace LuaInterface
{
    public static class TypeChecker
    {
        public static bool CheckEnumType(Type type, IntPtr L, int pos)
        {
            LuaState state = LuaState.Get(L);
            object o = state.UserObject(state.LuaOf(L), pos);
            return o != null && o.GetType() == type;
        }
    }
}
