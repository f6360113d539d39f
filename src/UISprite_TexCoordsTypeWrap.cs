/*
 * Exposes the UISprite.TexCoordsType enum to Lua as read-only Normal and Special1 fields plus an
 * integer-to-enum converter. Register also installs type-check and push delegates used by generic
 * marshalling code.
 */
using System;
using LuaInterface;

public class UISprite_TexCoordsTypeWrap
{
	public static void Register(LuaState L)
	{
		L.BeginEnum(typeof(UISprite.TexCoordsType));
		L.RegVar("Normal", get_Normal, null);
		L.RegVar("Special1", get_Special1, null);
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
		// These assignments let generic TypeTraits and StackTraits callers check and push this
		// enum through CheckType and Push below.
		TypeTraits<UISprite.TexCoordsType>.Check = CheckType;
		StackTraits<UISprite.TexCoordsType>.Push = Push;
	}

	private static void Push(IntPtr L, UISprite.TexCoordsType arg)
	{
		ToLua.Push(L, arg);
	}

	private static bool CheckType(IntPtr L, int pos)
	{
		return TypeChecker.CheckEnumType(typeof(UISprite.TexCoordsType), L, pos);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Normal(IntPtr L)
	{
		ToLua.Push(L, UISprite.TexCoordsType.Normal);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Special1(IntPtr L)
	{
		ToLua.Push(L, UISprite.TexCoordsType.Special1);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int IntToEnum(IntPtr L)
	{
		// lua_tonumber yields a double, and the cast truncates toward zero, so 1.9 becomes 1.
		int type = (int)LuaDLL.lua_tonumber(L, 1);
		UISprite.TexCoordsType arg = (UISprite.TexCoordsType)type;
		ToLua.Push(L, arg);
		return 1;
	}
}
