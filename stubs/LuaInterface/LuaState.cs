// Replaces ToLua's LuaState API over KeraLua: a Lua 5.4 state with search paths, script loading, class registration and the object table.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using KeraLua;

namespace LuaInterface
{
    public class LuaState : IDisposable
    {
        // Helpers kept in the registry: the error marker that toluaL_exception returns, the closure that turns it into
        // error(), class setup, var registration, the message handler, dotted lookup and the weak userdata cache.
        const string Boot = @"
local rawget, rawset, rawequal, error, tostring, select, type, setmetatable = rawget, rawset, rawequal, error, tostring, select, type, setmetatable
local traceback, gmatch = debug.traceback, string.gmatch
local mark, GET, SET, BASE = {}, {}, {}, {}
local function check(...)
    if rawequal((...), mark) then error(select(2, ...), 2) end
    return ...
end
local function index(c)
    return function(o, k)
        local t = c
        repeat
            local v = rawget(t, k)
            if v ~= nil then return v end
            v = rawget(t, GET)
            v = v and v[k]
            if v then return v(o) end
            t = rawget(t, BASE)
        until not t
    end
end
local function newindex(c)
    return function(o, k, v)
        local t = c
        repeat
            local s = rawget(t, SET)
            s = s and s[k]
            if s then return s(o, v) end
            if s == false then error('field or property ' .. tostring(k) .. ' is read-only', 2) end
            t = rawget(t, BASE)
        until not t
        error('field or property ' .. tostring(k) .. ' does not exist', 2)
    end
end
return mark,
    function(f) return function(...) return check(f(...)) end end,
    function(c, base, gc, tostr)
        if not rawget(c, GET) then rawset(c, GET, {}) rawset(c, SET, {}) end
        rawset(c, BASE, base)
        rawset(c, '__index', index(c))
        rawset(c, '__newindex', newindex(c))
        rawset(c, '__gc', gc)
        rawset(c, '__tostring', tostr)
        setmetatable(c, { __index = index(c), __newindex = newindex(c) })
    end,
    function(c, name, get, set) rawget(c, GET)[name] = get rawget(c, SET)[name] = set or false end,
    function(m) return traceback(tostring(m), 2) end,
    function(v, name)
        for p in gmatch(name, '[^%.]+') do
            local t = type(v)
            if t ~= 'table' and t ~= 'userdata' then return nil end
            v = v[p]
        end
        return v
    end,
    setmetatable({}, { __mode = 'v' })";

        // Concurrent because test runners may drive separate states from several threads.
        static readonly ConcurrentDictionary<IntPtr, LuaState> states = new ConcurrentDictionary<IntPtr, LuaState>();
        static readonly KeraLua.LuaFunction gcFunction = Collect;

        internal Lua L;
        internal int markRef;
        internal int tracebackRef;
        int wrapRef, initRef, regVarRef, pathRef, cacheRef, toStringRef, equalRef;
        int moduleDepth;
        readonly List<KeraLua.LuaFunction> delegates = new List<KeraLua.LuaFunction>();
        readonly List<string> searchPaths = new List<string>();
        readonly Dictionary<Type, int> classRefs = new Dictionary<Type, int>();
        readonly Dictionary<Type, int> metaRefs = new Dictionary<Type, int>();
        readonly HashSet<Type> registered = new HashSet<Type>();
        readonly HashSet<IntPtr> metatables = new HashSet<IntPtr>();
        readonly List<object> objects = new List<object>();
        readonly Stack<int> freeHandles = new Stack<int>();
        readonly Dictionary<object, int> handles = new Dictionary<object, int>(ReferenceEqualityComparer.Instance);

        public LuaState()
        {
            L = new Lua(true);
            L.Encoding = Encoding.UTF8;
            states[L.Handle] = this;
            objects.Add(null);
            if (L.LoadString(Boot, "=tolua") != LuaStatus.OK || L.PCall(0, 7, 0) != LuaStatus.OK)
            {
                throw new LuaException(L.ToString(-1, false));
            }
            cacheRef = L.Ref(LuaRegistry.Index);
            pathRef = L.Ref(LuaRegistry.Index);
            tracebackRef = L.Ref(LuaRegistry.Index);
            regVarRef = L.Ref(LuaRegistry.Index);
            initRef = L.Ref(LuaRegistry.Index);
            wrapRef = L.Ref(LuaRegistry.Index);
            markRef = L.Ref(LuaRegistry.Index);
            PushWrapped(ToLua.op_ToString);
            toStringRef = L.Ref(LuaRegistry.Index);
            PushWrapped(ToLua.op_Equals);
            equalRef = L.Ref(LuaRegistry.Index);
            // print writes through Debugger.Log, so Lua's lines reach the game's log in order.
            L.PushGlobalTable();
            RegFunction("print", Print);
            L.Pop(1);
            DoString("local log = print print = function(...) local t = table.pack(...) " +
                "for i = 1, t.n do t[i] = tostring(t[i]) end log(table.concat(t, '\\t', 1, t.n)) end");
        }

        static int Print(IntPtr p)
        {
            Debugger.Log(Get(p).LuaOf(p).ToString(1, false));
            return 0;
        }

        /// <summary>
        /// Any directory is accepted, relative or not; ToLua's AddSearchPath throws LuaException
        /// for a path that is not rooted.
        /// </summary>
        public void AddSearchPath(string dir)
        {
            searchPaths.Add(dir);
            L.GetGlobal("package");
            L.GetField(-1, "path");
            string path = L.ToString(-1, false);
            L.Pop(1);
            L.PushString(Path.Combine(dir, "?.lua") + ";" + path);
            L.SetField(-2, "path");
            L.Pop(1);
        }

        public void DoFile(string fileName)
        {
            if (!fileName.EndsWith(".lua"))
            {
                fileName += ".lua";
            }
            string path = fileName;
            foreach (string dir in searchPaths)
            {
                if (File.Exists(Path.Combine(dir, fileName)))
                {
                    path = Path.Combine(dir, fileName);
                    break;
                }
            }
            Run(L.LoadFile(path));
        }

        public void DoString(string chunk)
        {
            Run(L.LoadString(chunk, chunk));
        }

        void Run(LuaStatus status)
        {
            if (status == LuaStatus.OK)
            {
                status = L.PCall(0, 0, 0);
            }
            if (status != LuaStatus.OK)
            {
                string msg = L.ToString(-1, false);
                L.Pop(1);
                throw new LuaException(msg);
            }
        }

        /// <summary>
        /// A new LuaFunction with its own reference comes back on every call; ToLua's GetFunction
        /// caches by name and returns the same object with its reference count raised.
        /// </summary>
        public LuaFunction GetFunction(string name, bool beLogMiss = true)
        {
            LuaFunction func = GetFunction(0, name);
            if (func == null && beLogMiss)
            {
                Debugger.LogWarning("Lua function " + name + " not exists");
            }
            return func;
        }

        // Looks a dotted name up from the globals (rootRef 0) or a referenced table, through metatables, protected.
        internal LuaFunction GetFunction(int rootRef, string name)
        {
            int top = L.GetTop();
            L.RawGetInteger(LuaRegistry.Index, pathRef);
            if (rootRef == 0)
            {
                L.PushGlobalTable();
            }
            else
            {
                L.RawGetInteger(LuaRegistry.Index, rootRef);
            }
            L.PushString(name);
            LuaFunction func = null;
            if (L.PCall(2, 1, 0) != LuaStatus.OK)
            {
                Debugger.LogError(L.ToString(-1, false));
            }
            else if (L.Type(-1) == LuaType.Function)
            {
                func = new LuaFunction(this, L.Ref(LuaRegistry.Index));
            }
            L.SetTop(top);
            return func;
        }

        public void BeginModule(string name)
        {
            if (name == null || moduleDepth == 0)
            {
                L.PushGlobalTable();
            }
            if (name != null)
            {
                L.PushString(name);
                if (L.RawGet(-2) != LuaType.Table)
                {
                    L.Pop(1);
                    L.NewTable();
                    L.PushString(name);
                    L.PushCopy(-2);
                    L.RawSet(-4);
                }
                if (moduleDepth == 0)
                {
                    L.Remove(-2);
                }
            }
            moduleDepth++;
        }

        public void EndModule()
        {
            L.Pop(1);
            moduleDepth--;
        }

        public void BeginClass(Type t, Type baseType, string name = null)
        {
            if (moduleDepth == 0)
            {
                L.PushGlobalTable();
            }
            L.RawGetInteger(LuaRegistry.Index, initRef);
            PushClass(t);
            if (baseType != null)
            {
                PushClass(baseType);
            }
            else
            {
                L.PushNil();
            }
            L.PushCFunction(gcFunction);
            L.RawGetInteger(LuaRegistry.Index, toStringRef);
            L.Call(4, 0);
            L.PushString(name ?? t.Name);
            PushClass(t);
            L.RawSet(-3);
            PushClass(t);
            if (moduleDepth == 0)
            {
                L.Remove(-2);
            }
            registered.Add(t);
            metaRefs.Clear();
            metatables.Add(L.ToPointer(-1));
        }

        public void EndClass()
        {
            L.Pop(1);
        }

        public void BeginEnum(Type t)
        {
            BeginClass(t, null);
            L.PushString("__eq");
            L.RawGetInteger(LuaRegistry.Index, equalRef);
            L.RawSet(-3);
        }

        public void EndEnum()
        {
            L.Pop(1);
        }

        public void RegFunction(string name, LuaCSFunction func)
        {
            L.PushString(name);
            PushWrapped(func);
            L.RawSet(-3);
        }

        public void RegVar(string name, LuaCSFunction get, LuaCSFunction set)
        {
            L.RawGetInteger(LuaRegistry.Index, regVarRef);
            L.PushCopy(-2);
            L.PushString(name);
            PushWrapped(get);
            PushWrapped(set);
            L.Call(4, 0);
        }

        public void Dispose()
        {
            if (L == null)
            {
                return;
            }
            IntPtr handle = L.Handle;
            LuaState state;
            L.Dispose();
            states.TryRemove(handle, out state);
            L = null;
        }

        // The C# state behind a callback's pointer, which may be a coroutine thread of the main state.
        internal static LuaState Get(IntPtr p)
        {
            LuaState state;
            if (states.TryGetValue(p, out state))
            {
                return state;
            }
            return states[Lua.FromIntPtr(p).MainThread.Handle];
        }

        internal Lua LuaOf(IntPtr p)
        {
            if (p == L.Handle)
            {
                return L;
            }
            Lua thread = Lua.FromIntPtr(p);
            thread.Encoding = Encoding.UTF8;
            return thread;
        }

        // Pushes a Lua closure around the C# function: exceptions stay in C#, and the closure raises the Lua error.
        void PushWrapped(LuaCSFunction func)
        {
            if (func == null)
            {
                L.PushNil();
                return;
            }
            KeraLua.LuaFunction f = delegate (IntPtr p)
            {
                try
                {
                    return func(p);
                }
                catch (Exception e)
                {
                    return LuaDLL.toluaL_exception(p, e);
                }
            };
            delegates.Add(f);
            L.RawGetInteger(LuaRegistry.Index, wrapRef);
            L.PushCFunction(f);
            L.Call(1, 1);
        }

        void PushClass(Type t)
        {
            int r;
            if (classRefs.TryGetValue(t, out r))
            {
                L.RawGetInteger(LuaRegistry.Index, r);
                return;
            }
            L.NewTable();
            L.PushCopy(-1);
            classRefs[t] = L.Ref(LuaRegistry.Index);
        }

        // The metatable of a type's userdata: the nearest registered class, else a plain one with __tostring and __gc.
        int MetaRef(Lua l, Type t)
        {
            int r;
            if (metaRefs.TryGetValue(t, out r))
            {
                return r;
            }
            for (Type b = t; b != null && r == 0; b = b.BaseType)
            {
                if (registered.Contains(b))
                {
                    r = classRefs[b];
                }
            }
            if (r == 0)
            {
                l.NewTable();
                l.PushCFunction(gcFunction);
                l.SetField(-2, "__gc");
                l.RawGetInteger(LuaRegistry.Index, toStringRef);
                l.SetField(-2, "__tostring");
                l.RawGetInteger(LuaRegistry.Index, equalRef);
                l.SetField(-2, "__eq");
                metatables.Add(l.ToPointer(-1));
                r = l.Ref(LuaRegistry.Index);
            }
            metaRefs[t] = r;
            return r;
        }

        internal void Push(Lua l, object o)
        {
            if (o == null || (o is UnityEngine.Object && (UnityEngine.Object)o == null))
            {
                l.PushNil();
                return;
            }
            Type t = o.GetType();
            if (t.IsEnum)
            {
                PushUserData(l, o);
                return;
            }
            switch (Type.GetTypeCode(t))
            {
                case TypeCode.Boolean:
                    l.PushBoolean((bool)o);
                    return;
                case TypeCode.String:
                    l.PushString((string)o);
                    return;
                case TypeCode.Single:
                case TypeCode.Double:
                case TypeCode.Decimal:
                    l.PushNumber(Convert.ToDouble(o));
                    return;
                // ulong goes in as a Lua integer, so values above long.MaxValue wrap negative, for
                // example ulong.MaxValue becomes -1; ToLua pushes ulong as its own uint64
                // userdata.
                case TypeCode.UInt64:
                    l.PushInteger(unchecked((long)(ulong)o));
                    return;
                case TypeCode.Char:
                case TypeCode.SByte:
                case TypeCode.Byte:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32:
                case TypeCode.UInt32:
                // long is a plain Lua 5.4 integer here, whereas ToLua pushes it as int64 userdata.
                case TypeCode.Int64:
                    l.PushInteger(Convert.ToInt64(o));
                    return;
            }
            LuaBaseRef r = o as LuaBaseRef;
            if (r != null)
            {
                l.RawGetInteger(LuaRegistry.Index, r.reference);
                return;
            }
            PushUserData(l, o);
        }

        // A reference object keeps one userdata while Lua holds it; a value type gets a new boxed copy each push.
        void PushUserData(Lua l, object o)
        {
            bool byRef = !o.GetType().IsValueType;
            int h;
            if (byRef && handles.TryGetValue(o, out h))
            {
                l.RawGetInteger(LuaRegistry.Index, cacheRef);
                if (l.RawGetInteger(-1, h) == LuaType.UserData)
                {
                    l.Remove(-2);
                    return;
                }
                l.Pop(2);
            }
            if (freeHandles.Count > 0)
            {
                h = freeHandles.Pop();
                objects[h] = o;
            }
            else
            {
                h = objects.Count;
                objects.Add(o);
            }
            Marshal.WriteInt32(l.NewUserData(4), h);
            l.RawGetInteger(LuaRegistry.Index, MetaRef(l, o.GetType()));
            l.SetMetaTable(-2);
            if (byRef)
            {
                handles[o] = h;
                l.RawGetInteger(LuaRegistry.Index, cacheRef);
                l.PushCopy(-2);
                l.RawSetInteger(-2, h);
                l.Pop(1);
            }
        }

        // The object table slot of one of our userdata, or 0.
        internal int Handle(Lua l, int pos)
        {
            pos = l.AbsIndex(pos);
            if (l.Type(pos) != LuaType.UserData || !l.GetMetaTable(pos))
            {
                return 0;
            }
            bool ours = metatables.Contains(l.ToPointer(-1));
            l.Pop(1);
            return ours ? Marshal.ReadInt32(l.ToUserData(pos)) : 0;
        }

        internal object UserObject(Lua l, int pos)
        {
            return objects[Handle(l, pos)];
        }

        internal void SetObject(Lua l, int pos, object value)
        {
            int h = Handle(l, pos);
            if (h > 0)
            {
                objects[h] = value;
            }
        }

        internal object ToObject(Lua l, int pos)
        {
            switch (l.Type(pos))
            {
                case LuaType.Boolean:
                    return l.ToBoolean(pos);
                case LuaType.Number:
                    return l.ToNumber(pos);
                case LuaType.String:
                    return l.ToString(pos, false);
                case LuaType.Table:
                    l.PushCopy(pos);
                    return new LuaTable(this, l.Ref(LuaRegistry.Index));
                case LuaType.Function:
                    l.PushCopy(pos);
                    return new LuaFunction(this, l.Ref(LuaRegistry.Index));
                case LuaType.UserData:
                    return UserObject(l, pos);
            }
            return null;
        }

        static int Collect(IntPtr p)
        {
            try
            {
                LuaState state = Get(p);
                Lua l = state.LuaOf(p);
                int h = Marshal.ReadInt32(l.ToUserData(1));
                object o = state.objects[h];
                state.objects[h] = null;
                state.freeHandles.Push(h);
                int current;
                if (o != null && state.handles.TryGetValue(o, out current) && current == h)
                {
                    state.handles.Remove(o);
                }
            }
            catch (Exception)
            {
            }
            return 0;
        }
    }
}
