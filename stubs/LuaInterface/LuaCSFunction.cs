// Replaces ToLua's LuaCSFunction: a C# function Lua calls; it returns the number of results it pushed.
using System;

namespace LuaInterface
{
    public delegate int LuaCSFunction(IntPtr L);
}
