/*
 * Builds Lua's view of the wrapped C# types by registering each wrap inside nested module tables
 * that mirror its namespace.
 */
using LuaInterface;

public static class LuaBinder
{
	/// <summary>
	/// Registers every wrap in the module its type's namespace names.
	/// </summary>
	public static void Bind(LuaState L)
	{
		// A null name opens the global table, so UISlider becomes a global; each BeginModule must
		// be closed by its own EndModule.
		L.BeginModule(null);
		UISliderWrap.Register(L);
		L.BeginModule("UISprite");
		UISprite_TexCoordsTypeWrap.Register(L);
		L.EndModule();
		L.BeginModule("UnityEngine");
		L.BeginModule("Rendering");
		UnityEngine_Rendering_CameraEventWrap.Register(L);
		L.EndModule();
		L.EndModule();
		L.BeginModule("Spine");
		L.BeginModule("Unity");
		Spine_Unity_SubmeshInstructionWrap.Register(L);
		L.EndModule();
		L.EndModule();
		L.BeginModule("LuaFramework");
		LuaFramework_LuaComponentWrap.Register(L);
		L.EndModule();
		L.EndModule();
	}
}
