// Stand-in for the ulua bridge (namespace LuaInterface) on KeraLua, a real Lua 5.4: the members
// that the wraps and the host call. Numbers, strings, booleans and nil cross as themselves, enums as
// their number, arrays as 1-based tables both ways, and other objects as userdata whose metatable
// is the table that RegisterLib made for their type.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using KeraLua;
using KeraLuaFunction = KeraLua.LuaFunction;

namespace LuaInterface
{
    public delegate int LuaCSFunction(IntPtr L);

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute(Type type) { }
    }

    public class LuaMethod
    {
        public string name;
        public LuaCSFunction func;

        public LuaMethod(string name, LuaCSFunction func) { this.name = name; this.func = func; }
    }

    public class LuaField
    {
        public string name;
        public LuaCSFunction getter;
        public LuaCSFunction setter;

        public LuaField(string name, LuaCSFunction getter, LuaCSFunction setter) { this.name = name; this.getter = getter; this.setter = setter; }
    }

    public class LuaException : Exception
    {
        public LuaException(string message) : base(message) { }
    }

    public static class LuaDLL
    {
        public static int lua_gettop(IntPtr L) => Lua.FromIntPtr(L).GetTop();

        public static double lua_tonumber(IntPtr L, int idx) => Lua.FromIntPtr(L).ToNumber(idx);

        // Thrown here and raised in the calling script by the function's trampoline, so that no
        // Lua error jumps across C# frames.
        public static void luaL_error(IntPtr L, string message) => throw new LuaException(message);
    }

    public class LuaTable
    {
        internal readonly Lua lua;
        internal readonly int reference;

        internal LuaTable(Lua lua, int reference) { this.lua = lua; this.reference = reference; }

        public LuaFunction RawGetFunc(string name)
        {
            int top = lua.GetTop();
            lua.RawGetInteger(LuaRegistry.Index, reference);
            lua.PushString(name);
            lua.RawGet(-2);
            LuaFunction func = lua.IsFunction(-1) ? new LuaFunction(lua, lua.Ref(LuaRegistry.Index)) : null;
            lua.SetTop(top);
            return func;
        }
    }

    public class LuaFunction
    {
        readonly Lua lua;
        readonly int reference;

        internal LuaFunction(Lua lua, int reference) { this.lua = lua; this.reference = reference; }

        public object[] Call(params object[] args)
        {
            int top = lua.GetTop();
            lua.RawGetInteger(LuaRegistry.Index, reference);
            foreach (object arg in args)
                LuaScriptMgr.Push(lua, arg);
            return LuaScriptMgr.Results(lua, lua.PCall(args.Length, -1, 0), top);
        }
    }

    public class LuaScriptMgr
    {
        // Each C function gets a trampoline that turns an exception into a Lua error: it returns
        // the error mark and the message, and the Lua side raises them.
        const string Setup = @"
local mark, collect, write = ...
print = write
local function check(first, ...)
    if first == mark then error((...), 2) end
    return first, ...
end
local function wrap(f)
    return function(...) return check(f(...)) end
end
local function register(name, methods, getters, setters)
    local lib = _G
    for part in name:gmatch('[^.]+') do
        local t = rawget(lib, part) or {}
        rawset(lib, part, t)
        lib = t
    end
    for k, f in pairs(methods) do rawset(lib, k, wrap(f)) end
    for k, f in pairs(getters) do getters[k] = wrap(f) end
    for k, f in pairs(setters) do setters[k] = wrap(f) end
    lib.__index = function(o, k)
        local v = rawget(lib, k)
        if v ~= nil then return v end
        local get = getters[k]
        if get then return get(o, k) end
    end
    lib.__newindex = function(o, k, v)
        local set = setters[k]
        if set then set(o, k, v)
        elseif getters[k] or type(o) ~= 'table' then error(name .. '.' .. k .. ' cannot be set', 2)
        else rawset(o, k, v) end
    end
    lib.__gc = collect
    return setmetatable(lib, lib)
end
return register, { __gc = collect }
";

        // Lua keeps only pointers to these delegates, so they are kept alive here.
        static readonly List<KeraLuaFunction> trampolines = new List<KeraLuaFunction>();

        readonly Lua lua;

        public readonly IntPtr L;

        public LuaScriptMgr()
        {
            lua = new Lua();
            L = lua.Handle;
            Check(lua, lua.LoadString(Setup, "LuaScriptMgr"));
            lua.PushLightUserData(IntPtr.Zero);
            PushFunction(lua, Collect);
            PushFunction(lua, Print);
            Check(lua, lua.PCall(3, 2, 0));
            lua.SetField((int)LuaRegistry.Index, "object");
            lua.SetField((int)LuaRegistry.Index, "register");
        }

        public object[] DoFile(string fileName)
        {
            int top = lua.GetTop();
            return Results(lua, lua.LoadFile(fileName), top, true);
        }

        public LuaFunction GetLuaFunction(string name)
        {
            lua.GetGlobal(name);
            if (lua.IsFunction(-1))
                return new LuaFunction(lua, lua.Ref(LuaRegistry.Index));
            lua.Pop(1);
            return null;
        }

        internal static object[] Results(Lua lua, LuaStatus status, int top, bool call = false)
        {
            if (status == LuaStatus.OK && call)
                status = lua.PCall(0, -1, 0);
            Check(lua, status);
            // A call that returns nothing gives an empty array in this stub, whereas LuaInterface
            // gives null for it.
            object[] results = new object[lua.GetTop() - top];
            for (int i = 0; i < results.Length; i++)
                results[i] = ToObject(lua, top + 1 + i);
            lua.SetTop(top);
            return results;
        }

        static void Check(Lua lua, LuaStatus status)
        {
            if (status == LuaStatus.OK)
                return;
            string message = lua.ToString(-1, false);
            lua.Pop(1);
            throw new LuaException(message);
        }

        static void PushFunction(Lua lua, LuaCSFunction func)
        {
            KeraLuaFunction trampoline = L =>
            {
                try
                {
                    return func(L);
                }
                catch (Exception e)
                {
                    Lua state = Lua.FromIntPtr(L);
                    state.PushLightUserData(IntPtr.Zero);
                    state.PushString(e.Message);
                    return 2;
                }
            };
            trampolines.Add(trampoline);
            lua.PushCFunction(trampoline);
        }

        // Also runs while a state is closed by its finalizer, when KeraLua has let go of the state's
        // Lua object, so it reads the userdata from Lua's own API. Lib tables give no block.
        [DllImport("lua54")]
        static extern IntPtr lua_touserdata(IntPtr L, int idx);

        static int Collect(IntPtr L)
        {
            IntPtr block = lua_touserdata(L, 1);
            if (block != IntPtr.Zero)
                GCHandle.FromIntPtr(Marshal.ReadIntPtr(block)).Free();
            return 0;
        }

        // Lua's print, on the console that Debug.Log writes to.
        static int Print(IntPtr L)
        {
            Lua lua = Lua.FromIntPtr(L);
            string[] parts = new string[lua.GetTop()];
            for (int i = 0; i < parts.Length; i++)
                parts[i] = lua.ToString(i + 1, true);
            Console.WriteLine(string.Join("\t", parts));
            return 0;
        }

        public static void RegisterLib(IntPtr L, string libName, Type t, LuaMethod[] regs)
        {
            // The entries named after an enum's values are read as its fields.
            Predicate<LuaMethod> is_value = m => t.IsEnum && Enum.IsDefined(t, m.name);
            RegisterLib(L, libName, t, Array.FindAll(regs, m => !is_value(m)),
                Array.ConvertAll(Array.FindAll(regs, is_value), m => new LuaField(m.name, m.func, null)), typeof(object));
        }

        public static void RegisterLib(IntPtr L, string libName, Type t, LuaMethod[] regs, LuaField[] fields, Type baseType)
        {
            Lua lua = Lua.FromIntPtr(L);
            lua.GetField(LuaRegistry.Index, "register");
            lua.PushString(libName);
            lua.NewTable();
            foreach (LuaMethod m in regs)
            {
                PushFunction(lua, m.func);
                lua.SetField(-2, m.name);
            }
            lua.NewTable();
            lua.NewTable();
            foreach (LuaField f in fields)
            {
                PushFunction(lua, f.getter);
                lua.SetField(-3, f.name);
                if (f.setter == null)
                    continue;
                PushFunction(lua, f.setter);
                lua.SetField(-2, f.name);
            }
            Check(lua, lua.PCall(4, 1, 0));
            lua.SetField((int)LuaRegistry.Index, t.FullName);
        }

        public static void Push(IntPtr L, object o) => Push(Lua.FromIntPtr(L), o);

        public static void PushObject(IntPtr L, object o) => Push(Lua.FromIntPtr(L), o);

        public static void PushArray(IntPtr L, Array a) => Push(Lua.FromIntPtr(L), a);

        internal static void Push(Lua lua, object o)
        {
            switch (o)
            {
                case null:
                    lua.PushNil();
                    break;
                case bool b:
                    lua.PushBoolean(b);
                    break;
                case string s:
                    lua.PushString(s);
                    break;
                case LuaTable table:
                    lua.RawGetInteger(LuaRegistry.Index, table.reference);
                    break;
                case Array array:
                    lua.CreateTable(array.Length, 0);
                    for (int i = 0; i < array.Length; i++)
                    {
                        Push(lua, array.GetValue(i));
                        lua.RawSetInteger(-2, i + 1);
                    }
                    break;
                // Integers and enums (whose type code is their underlying integer's).
                case IConvertible c when c.GetTypeCode() >= TypeCode.SByte && c.GetTypeCode() <= TypeCode.UInt64:
                    lua.PushInteger(c.ToInt64(null));
                    break;
                case IConvertible c when c.GetTypeCode() >= TypeCode.Single && c.GetTypeCode() <= TypeCode.Decimal:
                    lua.PushNumber(c.ToDouble(null));
                    break;
                default:
                    Marshal.WriteIntPtr(lua.NewUserData(IntPtr.Size), GCHandle.ToIntPtr(GCHandle.Alloc(o)));
                    if (lua.GetField(LuaRegistry.Index, o.GetType().FullName) != LuaType.Table)
                    {
                        lua.Pop(1);
                        lua.GetField(LuaRegistry.Index, "object");
                    }
                    lua.SetMetaTable(-2);
                    break;
            }
        }

        static object ToObject(Lua lua, int i)
        {
            switch (lua.Type(i))
            {
                case LuaType.Boolean:
                    return lua.ToBoolean(i);
                case LuaType.Number:
                    return lua.ToNumber(i);
                case LuaType.String:
                    return lua.ToString(i, false);
                case LuaType.Table:
                    lua.PushCopy(i);
                    return new LuaTable(lua.MainThread, lua.Ref(LuaRegistry.Index));
                case LuaType.UserData:
                    return GCHandle.FromIntPtr(Marshal.ReadIntPtr(lua.ToUserData(i))).Target;
                // Any type not listed above, functions included, comes back as null in this stub,
                // whereas LuaInterface turns a Lua function into a LuaFunction.
                default:
                    return null;
            }
        }

        public static void CheckArgsCount(IntPtr L, int count)
        {
            int given = LuaDLL.lua_gettop(L);
            if (given != count)
                LuaDLL.luaL_error(L, "expected " + count + " arguments, got " + given);
        }

        public static double GetNumber(IntPtr L, int stackPos) => Lua.FromIntPtr(L).ToNumber(stackPos);

        public static bool GetBoolean(IntPtr L, int stackPos) => Lua.FromIntPtr(L).ToBoolean(stackPos);

        public static string GetLuaString(IntPtr L, int stackPos) => Lua.FromIntPtr(L).ToString(stackPos, false);

        public static object GetLuaObject(IntPtr L, int stackPos) => ToObject(Lua.FromIntPtr(L), stackPos);

        public static LuaTable GetLuaTable(IntPtr L, int stackPos) => GetLuaObject(L, stackPos) as LuaTable;

        /// <summary>
        /// The type argument is ignored, so a value of any type comes back unchecked, unlike ulua,
        /// which raises a Lua error when the value is not of the asked type.
        /// </summary>
        public static object GetUnityObject(IntPtr L, int stackPos, Type type) => GetLuaObject(L, stackPos);

        public static object GetUnityObjectSelf(IntPtr L, int stackPos, string type)
        {
            object self = GetLuaObject(L, stackPos);
            if (!(self is UnityEngine.Object))
                LuaDLL.luaL_error(L, "expected " + type + " as self; call the method with ':'");
            return self;
        }

        public static T[] GetArrayNumber<T>(IntPtr L, int stackPos)
        {
            Lua lua = Lua.FromIntPtr(L);
            if (lua.Type(stackPos) != LuaType.Table)
                return null;
            T[] array = new T[lua.RawLen(stackPos)];
            for (int i = 0; i < array.Length; i++)
            {
                lua.RawGetInteger(stackPos, i + 1);
                array[i] = (T)Convert.ChangeType(lua.ToNumber(-1), typeof(T));
                lua.Pop(1);
            }
            return array;
        }

        // A table of strings is read as the Dictionary<string, string> that the wraps ask for.
        public static object GetNetObject(IntPtr L, int stackPos, Type type)
        {
            Lua lua = Lua.FromIntPtr(L);
            if (lua.Type(stackPos) != LuaType.Table)
                return GetLuaObject(L, stackPos);
            Dictionary<string, string> dic = new Dictionary<string, string>();
            lua.PushNil();
            while (lua.Next(stackPos))
            {
                dic[lua.ToString(-2, false)] = lua.ToString(-1, false);
                lua.Pop(1);
            }
            return dic;
        }

        public static UnityEngine.Color GetColor(IntPtr L, int stackPos)
        {
            Lua lua = Lua.FromIntPtr(L);
            float[] rgba = new float[4];
            for (int i = 0; i < 4; i++)
            {
                lua.GetField(stackPos, "rgba"[i].ToString());
                rgba[i] = (float)lua.ToNumber(-1);
                lua.Pop(1);
            }
            return new UnityEngine.Color(rgba[0], rgba[1], rgba[2], rgba[3]);
        }
    }
}
