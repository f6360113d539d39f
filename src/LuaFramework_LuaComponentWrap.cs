/*
 * Lets Lua call LuaFramework.LuaComponent.Bind: Register adds the class, with LuaBaseBehaviour as
 * its base, to whichever module table is open, and the Bind callback reads twelve stack arguments
 * and forwards them. Any exception is handed to LuaDLL.toluaL_exception so it reaches the Lua
 * caller as an error.
 */
using System;
using LuaInterface;

public class LuaFramework_LuaComponentWrap
{
	public static void Register(LuaState L)
	{
		// LuaBinder opens the LuaFramework module first, so Lua reaches this class as
		// LuaFramework.LuaComponent.
		L.BeginClass(typeof(LuaFramework.LuaComponent), typeof(LuaFramework.LuaBaseBehaviour));
		L.RegFunction("Bind", Bind);
		L.EndClass();
	}

	/// <summary>
	/// A callback left out or passed as nil reaches Bind as null.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Bind(IntPtr L)
	{
		try
		{
			LuaFramework.LuaComponent comp = ToLua.CheckObject<LuaFramework.LuaComponent>(L, 1);
			string compName = ToLua.CheckString(L, 2);
			LuaFunction onAwake = ToLua.CheckLuaFunction(L, 3);
			LuaFunction onStart = ToLua.CheckLuaFunction(L, 4);
			LuaFunction onEnable = ToLua.CheckLuaFunction(L, 5);
			LuaFunction onDisable = ToLua.CheckLuaFunction(L, 6);
			LuaFunction onDestroy = ToLua.CheckLuaFunction(L, 7);
			LuaFunction onBecameInvisible = ToLua.CheckLuaFunction(L, 8);
			LuaFunction onBecameVisible = ToLua.CheckLuaFunction(L, 9);
			LuaFunction onAnimationClipFinish = ToLua.CheckLuaFunction(L, 10);
			LuaFunction onTriggerEnter = ToLua.CheckLuaFunction(L, 11);
			LuaFunction onTriggerExit = ToLua.CheckLuaFunction(L, 12);
			LuaFramework.LuaComponent.Bind(comp, compName, onAwake, onStart, onEnable, onDisable, onDestroy, onBecameInvisible, onBecameVisible, onAnimationClipFinish, onTriggerEnter, onTriggerExit);
			// No results are pushed, so Bind returns nothing to Lua.
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
