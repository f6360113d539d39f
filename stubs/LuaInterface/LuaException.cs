// Replaces ToLua's LuaException: a Lua error or a failed argument check, carrying Lua's message.
using System;

namespace LuaInterface
{
    public class LuaException : Exception
    {
        public LuaException(string message) : base(message)
        {
        }
    }
}
