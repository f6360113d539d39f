// Replaces ToLua's TypeTraits<T>: the type check a wrap installs for T.
using System;

namespace LuaInterface
{
    public static class TypeTraits<T>
    {
        public static Func<IntPtr, int, bool> Check;
    }
}
