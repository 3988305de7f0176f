/*
 * Exposes the UnityEngine.UI.Image.Type enum to Lua: Register hands the static enums table to
 * LuaScriptMgr.RegisterLib. Each callback pushes one value and returns 1, the number of results it
 * leaves on the Lua stack.
 */
using System;
using LuaInterface;

public class UnityEngine_UI_Image_TypeWrap
{
	public static void Register(IntPtr L)
	{
		LuaScriptMgr.RegisterLib(L, "UnityEngine.UI.Image.Type", typeof(UnityEngine.UI.Image.Type), enums);
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetSimple(IntPtr L)
	{
		LuaScriptMgr.Push(L, UnityEngine.UI.Image.Type.Simple);
		return 1;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetSliced(IntPtr L)
	{
		LuaScriptMgr.Push(L, UnityEngine.UI.Image.Type.Sliced);
		return 1;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetTiled(IntPtr L)
	{
		LuaScriptMgr.Push(L, UnityEngine.UI.Image.Type.Tiled);
		return 1;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetFilled(IntPtr L)
	{
		LuaScriptMgr.Push(L, UnityEngine.UI.Image.Type.Filled);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IntToEnum(IntPtr L)
	{
		// lua_tonumber reads argument 1 as a double, and the cast truncates toward zero, so 2.9
		// becomes 2.
		int arg0 = (int)LuaDLL.lua_tonumber(L, 1);
		// The cast does not check the range, so an int outside the named members still yields a
		// Type value.
		UnityEngine.UI.Image.Type o = (UnityEngine.UI.Image.Type)arg0;
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	/// <summary>
	/// Each entry pairs the key Lua code uses with the callback that handles it.
	/// </summary>
	static LuaMethod[] enums = new LuaMethod[]
	{
		new LuaMethod("Simple", GetSimple),
		new LuaMethod("Sliced", GetSliced),
		new LuaMethod("Tiled", GetTiled),
		new LuaMethod("Filled", GetFilled),
		new LuaMethod("IntToEnum", IntToEnum),
	};
}
