/*
 * Exposes Spine.Unity.SubmeshInstruction to Lua through ToLua. Register declares the Lua class and
 * binds a constructor and string conversion. It also binds one getter and setter pair per field,
 * plus a read-only SlotCount. Each callback reads its receiver from Lua stack slot 1, and each
 * setter reads the new value from slot 2. The instruction is handled as a value, so every setter
 * changes a local copy and then writes it back into slot 1 with ToLua.SetBack. Exceptions thrown
 * inside a callback are caught and handed to LuaDLL.toluaL_exception instead of escaping into
 * native Lua code.
 */
using System;
using LuaInterface;

public class Spine_Unity_SubmeshInstructionWrap
{
	public static void Register(LuaState L)
	{
		// Members registered between BeginClass and EndClass attach to this type's Lua class, and
		// null is passed as the base type.
		L.BeginClass(typeof(Spine.Unity.SubmeshInstruction), null);
		L.RegFunction("ToString", ToString);
		// Lua calls to New reach _CreateSpine_Unity_SubmeshInstruction.
		L.RegFunction("New", _CreateSpine_Unity_SubmeshInstruction);
		// __tostring is bound to the shared ToLua.op_ToString, so tostring(x) in Lua does not go
		// through this file's ToString wrapper; only an explicit x:ToString() does.
		L.RegFunction("__tostring", ToLua.op_ToString);
		// Each RegVar binds a getter and a setter under the field's name, so reads and assignments
		// on the Lua object call the matching get_ and set_ callbacks.
		L.RegVar("skeleton", get_skeleton, set_skeleton);
		L.RegVar("startSlot", get_startSlot, set_startSlot);
		L.RegVar("endSlot", get_endSlot, set_endSlot);
		L.RegVar("material", get_material, set_material);
		L.RegVar("forceSeparate", get_forceSeparate, set_forceSeparate);
		L.RegVar("preActiveClippingSlotSource", get_preActiveClippingSlotSource, set_preActiveClippingSlotSource);
		L.RegVar("rawTriangleCount", get_rawTriangleCount, set_rawTriangleCount);
		L.RegVar("rawVertexCount", get_rawVertexCount, set_rawVertexCount);
		L.RegVar("rawFirstVertexIndex", get_rawFirstVertexIndex, set_rawFirstVertexIndex);
		L.RegVar("hasClipping", get_hasClipping, set_hasClipping);
		// A null setter makes SlotCount read-only from Lua.
		L.RegVar("SlotCount", get_SlotCount, null);
		L.EndClass();
	}

	/// <summary>
	/// Arguments passed to New are never read, and returning 1 tells Lua that exactly one value was
	/// pushed.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateSpine_Unity_SubmeshInstruction(IntPtr L)
	{
		// default(SubmeshInstruction) starts every field at its default, so skeleton and material
		// are null, the integer fields are 0 and the flags are false.
		ToLua.PushValue(L, default(Spine.Unity.SubmeshInstruction));
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ToString(IntPtr L)
	{
		try
		{
			// Exactly one argument is accepted, so obj:ToString() works but a call with extra
			// arguments raises an error.
			ToLua.CheckArgsCount(L, 1);
			// Unlike the getters, this checks argument 1 against the instruction type through
			// CheckObject instead of only converting it with ToObject.
			Spine.Unity.SubmeshInstruction submeshInstruction = (Spine.Unity.SubmeshInstruction)ToLua.CheckObject(L, 1, typeof(Spine.Unity.SubmeshInstruction));
			string s = submeshInstruction.ToString();
			LuaDLL.lua_pushstring(L, s);
			return 1;
		}
		catch (Exception e)
		{
			// Any exception, including a failed argument check, is turned into a Lua error here,
			// and the helper's return value becomes the callback's result.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_skeleton(IntPtr L)
	{
		// obj is declared outside the try so the catch can pass whatever was read from slot 1 to
		// the error helper, together with the nil-index message. It is still null if slot 1 held
		// nil.
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			// If slot 1 held nil, obj is null and unboxing it to the value type throws
			// NullReferenceException. Any other non-instruction value throws InvalidCastException.
			// Both land in the catch below.
			Spine.Unity.SubmeshInstruction submeshInstruction = (Spine.Unity.SubmeshInstruction)obj;
			Spine.Skeleton skeleton = submeshInstruction.skeleton;
			// skeleton goes through PushObject, material through Push, and numbers and flags
			// through the lua_push primitives. Each getter pushes exactly one value and returns 1.
			ToLua.PushObject(L, skeleton);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index skeleton on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_startSlot(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Spine.Unity.SubmeshInstruction submeshInstruction = (Spine.Unity.SubmeshInstruction)obj;
			int startSlot = submeshInstruction.startSlot;
			// lua_pushinteger hands the int to Lua unchanged; for example, a startSlot of 3 reads
			// back in Lua as 3.
			LuaDLL.lua_pushinteger(L, startSlot);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index startSlot on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_endSlot(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Spine.Unity.SubmeshInstruction submeshInstruction = (Spine.Unity.SubmeshInstruction)obj;
			int endSlot = submeshInstruction.endSlot;
			LuaDLL.lua_pushinteger(L, endSlot);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index endSlot on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_material(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Spine.Unity.SubmeshInstruction submeshInstruction = (Spine.Unity.SubmeshInstruction)obj;
			UnityEngine.Material material = submeshInstruction.material;
			// A null material is passed to Push as it is. The getter does not substitute a
			// default.
			ToLua.Push(L, material);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index material on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_forceSeparate(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Spine.Unity.SubmeshInstruction submeshInstruction = (Spine.Unity.SubmeshInstruction)obj;
			bool forceSeparate = submeshInstruction.forceSeparate;
			// Flags are pushed as Lua booleans, so Lua code can test them directly without
			// comparing against numbers.
			LuaDLL.lua_pushboolean(L, forceSeparate);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index forceSeparate on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_preActiveClippingSlotSource(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Spine.Unity.SubmeshInstruction submeshInstruction = (Spine.Unity.SubmeshInstruction)obj;
			int preActiveClippingSlotSource = submeshInstruction.preActiveClippingSlotSource;
			LuaDLL.lua_pushinteger(L, preActiveClippingSlotSource);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index preActiveClippingSlotSource on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_rawTriangleCount(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Spine.Unity.SubmeshInstruction submeshInstruction = (Spine.Unity.SubmeshInstruction)obj;
			int rawTriangleCount = submeshInstruction.rawTriangleCount;
			LuaDLL.lua_pushinteger(L, rawTriangleCount);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index rawTriangleCount on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_rawVertexCount(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Spine.Unity.SubmeshInstruction submeshInstruction = (Spine.Unity.SubmeshInstruction)obj;
			int rawVertexCount = submeshInstruction.rawVertexCount;
			LuaDLL.lua_pushinteger(L, rawVertexCount);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index rawVertexCount on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_rawFirstVertexIndex(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Spine.Unity.SubmeshInstruction submeshInstruction = (Spine.Unity.SubmeshInstruction)obj;
			int rawFirstVertexIndex = submeshInstruction.rawFirstVertexIndex;
			LuaDLL.lua_pushinteger(L, rawFirstVertexIndex);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index rawFirstVertexIndex on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_hasClipping(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Spine.Unity.SubmeshInstruction submeshInstruction = (Spine.Unity.SubmeshInstruction)obj;
			bool hasClipping = submeshInstruction.hasClipping;
			LuaDLL.lua_pushboolean(L, hasClipping);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index hasClipping on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_SlotCount(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Spine.Unity.SubmeshInstruction submeshInstruction = (Spine.Unity.SubmeshInstruction)obj;
			// SlotCount is read as a property of the instruction and pushed the same way as the
			// integer fields.
			int slotCount = submeshInstruction.SlotCount;
			LuaDLL.lua_pushinteger(L, slotCount);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index SlotCount on a nil value");
		}
	}

	/// <summary>
	/// Setters share one shape: unbox the receiver from slot 1, check and convert slot 2, assign,
	/// write the copy back, and return 0 because nothing is pushed for Lua.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_skeleton(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Spine.Unity.SubmeshInstruction submeshInstruction = (Spine.Unity.SubmeshInstruction)obj;
			// If slot 2 fails the Skeleton check, an exception is raised before the assignment, so
			// the field keeps its old value.
			Spine.Skeleton skeleton = ToLua.CheckObject<Spine.Skeleton>(L, 2);
			submeshInstruction.skeleton = skeleton;
			// submeshInstruction is an unboxed copy. Without SetBack the assignment would be lost,
			// and a later get_skeleton would still return the old skeleton.
			ToLua.SetBack(L, 1, submeshInstruction);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index skeleton on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_startSlot(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Spine.Unity.SubmeshInstruction submeshInstruction = (Spine.Unity.SubmeshInstruction)obj;
			// luaL_checknumber rejects non-numeric values, and the cast to int truncates toward
			// zero; for example, assigning 2.9 stores 2 and -1.5 stores -1.
			int startSlot = (int)LuaDLL.luaL_checknumber(L, 2);
			submeshInstruction.startSlot = startSlot;
			ToLua.SetBack(L, 1, submeshInstruction);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index startSlot on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_endSlot(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Spine.Unity.SubmeshInstruction submeshInstruction = (Spine.Unity.SubmeshInstruction)obj;
			int endSlot = (int)LuaDLL.luaL_checknumber(L, 2);
			submeshInstruction.endSlot = endSlot;
			ToLua.SetBack(L, 1, submeshInstruction);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index endSlot on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_material(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Spine.Unity.SubmeshInstruction submeshInstruction = (Spine.Unity.SubmeshInstruction)obj;
			// material gets the same kind of checked read from slot 2 as skeleton, so a value of
			// the wrong type never reaches the field.
			UnityEngine.Material material = (UnityEngine.Material)ToLua.CheckObject<UnityEngine.Material>(L, 2);
			submeshInstruction.material = material;
			ToLua.SetBack(L, 1, submeshInstruction);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index material on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_forceSeparate(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Spine.Unity.SubmeshInstruction submeshInstruction = (Spine.Unity.SubmeshInstruction)obj;
			// The flag comes from slot 2 through luaL_checkboolean, and the same copy-then-SetBack
			// rule applies as for the other setters.
			bool forceSeparate = LuaDLL.luaL_checkboolean(L, 2);
			submeshInstruction.forceSeparate = forceSeparate;
			ToLua.SetBack(L, 1, submeshInstruction);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index forceSeparate on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_preActiveClippingSlotSource(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Spine.Unity.SubmeshInstruction submeshInstruction = (Spine.Unity.SubmeshInstruction)obj;
			// This uses the same truncating conversion as startSlot, so a fractional value such as
			// 4.5 is stored as 4.
			int preActiveClippingSlotSource = (int)LuaDLL.luaL_checknumber(L, 2);
			submeshInstruction.preActiveClippingSlotSource = preActiveClippingSlotSource;
			ToLua.SetBack(L, 1, submeshInstruction);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index preActiveClippingSlotSource on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_rawTriangleCount(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Spine.Unity.SubmeshInstruction submeshInstruction = (Spine.Unity.SubmeshInstruction)obj;
			// Counts are stored without checking that they are non-negative or consistent with the
			// vertex fields, so a value such as -3 is written as given.
			int rawTriangleCount = (int)LuaDLL.luaL_checknumber(L, 2);
			submeshInstruction.rawTriangleCount = rawTriangleCount;
			ToLua.SetBack(L, 1, submeshInstruction);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index rawTriangleCount on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_rawVertexCount(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Spine.Unity.SubmeshInstruction submeshInstruction = (Spine.Unity.SubmeshInstruction)obj;
			int rawVertexCount = (int)LuaDLL.luaL_checknumber(L, 2);
			submeshInstruction.rawVertexCount = rawVertexCount;
			ToLua.SetBack(L, 1, submeshInstruction);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index rawVertexCount on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_rawFirstVertexIndex(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Spine.Unity.SubmeshInstruction submeshInstruction = (Spine.Unity.SubmeshInstruction)obj;
			// No range check is made against rawVertexCount or any other field; the truncated
			// number is stored directly.
			int rawFirstVertexIndex = (int)LuaDLL.luaL_checknumber(L, 2);
			submeshInstruction.rawFirstVertexIndex = rawFirstVertexIndex;
			ToLua.SetBack(L, 1, submeshInstruction);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index rawFirstVertexIndex on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_hasClipping(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Spine.Unity.SubmeshInstruction submeshInstruction = (Spine.Unity.SubmeshInstruction)obj;
			bool hasClipping = LuaDLL.luaL_checkboolean(L, 2);
			submeshInstruction.hasClipping = hasClipping;
			// Skipping this write-back would leave hasClipping unchanged on the Lua side, even
			// though the local copy was updated.
			ToLua.SetBack(L, 1, submeshInstruction);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index hasClipping on a nil value");
		}
	}
}
