// Replaces ToLua's attributes: NoToLua keeps a member out of generated wraps; MonoPInvokeCallback marks native callbacks.
using System;

namespace LuaInterface
{
    public class NoToLuaAttribute : Attribute
    {
    }

    public class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute(Type type)
        {
        }
    }
}
