// Replaces ToLua's LuaTable over KeraLua: a referenced Lua table.
namespace LuaInterface
{
    public class LuaTable : LuaBaseRef
    {
        internal LuaTable(LuaState state, int reference) : base(state, reference)
        {
        }

        // Reads the key like Lua does (through __index), so methods of a setmetatable class are found.
        public LuaFunction GetLuaFunction(string name)
        {
            return state.GetFunction(reference, name);
        }
    }
}
