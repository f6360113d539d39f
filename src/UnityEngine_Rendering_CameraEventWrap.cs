/*
 * Exposes Unity's CameraEvent enum to Lua through the ToLua binding layer. Register takes a
 * LuaState and opens an enum table. It binds each member name to a read-only getter that pushes
 * the matching value, adds an IntToEnum conversion function and closes the table. It then installs
 * this class's CheckType and Push as the generic type-check and push hooks for CameraEvent. Each
 * getter and IntToEnum is a Lua C function: it reads from or pushes onto the Lua stack behind the
 * given pointer and returns how many values it left there.
 */
using System;
using LuaInterface;
using UnityEngine.Rendering;

public class UnityEngine_Rendering_CameraEventWrap
{
	/// <summary>
	/// Lua code can only read these CameraEvent members after this has run. The RegVar and
	/// RegFunction calls sit between BeginEnum and EndEnum so they are registered inside the enum
	/// scope that BeginEnum opened.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginEnum(typeof(CameraEvent));
		// Each name gets a getter and null for the setter, so Lua reads these as constants and no
		// write path is supplied here.
		L.RegVar("BeforeDepthTexture", get_BeforeDepthTexture, null);
		L.RegVar("AfterDepthTexture", get_AfterDepthTexture, null);
		L.RegVar("BeforeDepthNormalsTexture", get_BeforeDepthNormalsTexture, null);
		L.RegVar("AfterDepthNormalsTexture", get_AfterDepthNormalsTexture, null);
		L.RegVar("BeforeGBuffer", get_BeforeGBuffer, null);
		L.RegVar("AfterGBuffer", get_AfterGBuffer, null);
		L.RegVar("BeforeLighting", get_BeforeLighting, null);
		L.RegVar("AfterLighting", get_AfterLighting, null);
		L.RegVar("BeforeFinalPass", get_BeforeFinalPass, null);
		L.RegVar("AfterFinalPass", get_AfterFinalPass, null);
		L.RegVar("BeforeForwardOpaque", get_BeforeForwardOpaque, null);
		L.RegVar("AfterForwardOpaque", get_AfterForwardOpaque, null);
		L.RegVar("BeforeImageEffectsOpaque", get_BeforeImageEffectsOpaque, null);
		L.RegVar("AfterImageEffectsOpaque", get_AfterImageEffectsOpaque, null);
		L.RegVar("BeforeSkybox", get_BeforeSkybox, null);
		L.RegVar("AfterSkybox", get_AfterSkybox, null);
		L.RegVar("BeforeForwardAlpha", get_BeforeForwardAlpha, null);
		L.RegVar("AfterForwardAlpha", get_AfterForwardAlpha, null);
		L.RegVar("BeforeImageEffects", get_BeforeImageEffects, null);
		L.RegVar("AfterImageEffects", get_AfterImageEffects, null);
		L.RegVar("AfterEverything", get_AfterEverything, null);
		L.RegVar("BeforeReflections", get_BeforeReflections, null);
		L.RegVar("AfterReflections", get_AfterReflections, null);
		L.RegVar("BeforeHaloAndLensFlares", get_BeforeHaloAndLensFlares, null);
		L.RegVar("AfterHaloAndLensFlares", get_AfterHaloAndLensFlares, null);
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
		// These static hooks send any generic check or push of a CameraEvent through CheckType and
		// Push below, instead of through a default path for the type.
		TypeTraits<CameraEvent>.Check = CheckType;
		StackTraits<CameraEvent>.Push = Push;
	}

	/// <summary>
	/// Forwards to the CameraEvent overload of ToLua.Push, which gives StackTraits a delegate with
	/// the (IntPtr, CameraEvent) shape its Push hook is assigned from.
	/// </summary>
	static void Push(IntPtr L, CameraEvent arg)
	{
		ToLua.Push(L, arg);
	}

	/// <summary>
	/// Reports whether the Lua value at stack index pos counts as a CameraEvent, leaving the test
	/// to TypeChecker.CheckEnumType with the enum's runtime type.
	/// </summary>
	static bool CheckType(IntPtr L, int pos)
	{
		return TypeChecker.CheckEnumType(typeof(CameraEvent), L, pos);
	}

	/// <summary>
	/// Every getter follows one pattern: it pushes a single enum value and returns 1, the count of
	/// results handed back to Lua. MonoPInvokeCallback marks each one as a callback invoked from
	/// native code, which ahead-of-time compiled builds need.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_BeforeDepthTexture(IntPtr L)
	{
		ToLua.Push(L, CameraEvent.BeforeDepthTexture);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_AfterDepthTexture(IntPtr L)
	{
		ToLua.Push(L, CameraEvent.AfterDepthTexture);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_BeforeDepthNormalsTexture(IntPtr L)
	{
		ToLua.Push(L, CameraEvent.BeforeDepthNormalsTexture);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_AfterDepthNormalsTexture(IntPtr L)
	{
		ToLua.Push(L, CameraEvent.AfterDepthNormalsTexture);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_BeforeGBuffer(IntPtr L)
	{
		ToLua.Push(L, CameraEvent.BeforeGBuffer);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_AfterGBuffer(IntPtr L)
	{
		ToLua.Push(L, CameraEvent.AfterGBuffer);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_BeforeLighting(IntPtr L)
	{
		ToLua.Push(L, CameraEvent.BeforeLighting);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_AfterLighting(IntPtr L)
	{
		ToLua.Push(L, CameraEvent.AfterLighting);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_BeforeFinalPass(IntPtr L)
	{
		ToLua.Push(L, CameraEvent.BeforeFinalPass);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_AfterFinalPass(IntPtr L)
	{
		ToLua.Push(L, CameraEvent.AfterFinalPass);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_BeforeForwardOpaque(IntPtr L)
	{
		ToLua.Push(L, CameraEvent.BeforeForwardOpaque);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_AfterForwardOpaque(IntPtr L)
	{
		ToLua.Push(L, CameraEvent.AfterForwardOpaque);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_BeforeImageEffectsOpaque(IntPtr L)
	{
		ToLua.Push(L, CameraEvent.BeforeImageEffectsOpaque);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_AfterImageEffectsOpaque(IntPtr L)
	{
		ToLua.Push(L, CameraEvent.AfterImageEffectsOpaque);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_BeforeSkybox(IntPtr L)
	{
		ToLua.Push(L, CameraEvent.BeforeSkybox);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_AfterSkybox(IntPtr L)
	{
		ToLua.Push(L, CameraEvent.AfterSkybox);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_BeforeForwardAlpha(IntPtr L)
	{
		ToLua.Push(L, CameraEvent.BeforeForwardAlpha);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_AfterForwardAlpha(IntPtr L)
	{
		ToLua.Push(L, CameraEvent.AfterForwardAlpha);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_BeforeImageEffects(IntPtr L)
	{
		ToLua.Push(L, CameraEvent.BeforeImageEffects);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_AfterImageEffects(IntPtr L)
	{
		ToLua.Push(L, CameraEvent.AfterImageEffects);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_AfterEverything(IntPtr L)
	{
		ToLua.Push(L, CameraEvent.AfterEverything);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_BeforeReflections(IntPtr L)
	{
		ToLua.Push(L, CameraEvent.BeforeReflections);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_AfterReflections(IntPtr L)
	{
		ToLua.Push(L, CameraEvent.AfterReflections);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_BeforeHaloAndLensFlares(IntPtr L)
	{
		ToLua.Push(L, CameraEvent.BeforeHaloAndLensFlares);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_AfterHaloAndLensFlares(IntPtr L)
	{
		ToLua.Push(L, CameraEvent.AfterHaloAndLensFlares);
		return 1;
	}

	/// <summary>
	/// Turns a Lua number into a CameraEvent, for scripts that hold the numeric value instead of a
	/// member name.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IntToEnum(IntPtr L)
	{
		// Reads argument 1 as a double and casts it to int, which truncates toward zero: 2.9
		// becomes 2 and -1.5 becomes -1.
		int arg0 = (int)LuaDLL.lua_tonumber(L, 1);
		// The cast does no range check, so an integer that matches no named member still gives a
		// CameraEvent holding that number.
		CameraEvent o = (CameraEvent)arg0;
		// Uses the same Push overload as the getters, so the converted value is pushed the same
		// way as a member read by name.
		ToLua.Push(L, o);
		return 1;
	}
}
