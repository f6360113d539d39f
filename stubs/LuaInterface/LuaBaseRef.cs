// Replaces ToLua's LuaBaseRef over KeraLua: a Lua value held through a registry reference.
using System;
using KeraLua;

namespace LuaInterface
{
    public class LuaBaseRef : IDisposable
    {
        internal LuaState state;
        internal int reference;

        internal LuaBaseRef(LuaState state, int reference)
        {
            this.state = state;
            this.reference = reference;
        }

        public void Dispose()
        {
            if (reference > 0 && state.L != null)
            {
                state.L.Unref(LuaRegistry.Index, reference);
            }
            reference = 0;
        }
    }
}
