// Replaces ToLua's StackTraits<T>: the push a wrap installs for T.
using System;

namespace LuaInterface
{
    public static class StackTraits<T>
    {
        public static Action<IntPtr, T> Push;
    }
}
