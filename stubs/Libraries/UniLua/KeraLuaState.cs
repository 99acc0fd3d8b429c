// Stand-in for UniLua (handed on to KeraLua): one ILuaState per Lua thread, over KeraLua's Lua class.
// Lua errors must never longjmp across managed frames, so:
//  - a C# function is pushed wrapped in a small Lua closure; when it throws (L_Error, L_ArgCheck or any
//    exception) the callback returns a private sentinel and the message, and the Lua wrapper raises it;
//  - Call, and table access that may reach a metamethod or a non-table, run under lua_pcall and turn a
//    Lua error into a C# exception (as UniLua did), which the callback boundary hands back to Lua.
// Objects pushed with PushLightUserData are full userdata holding a handle (freed by __gc, one
// userdata per live object), which Type() reports as light userdata.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using KeraLua;
using KLuaType = KeraLua.LuaType;

namespace UniLua
{
internal class LuaScriptException : Exception
{
	public LuaScriptException(string message) : base(message) { }
}

internal sealed class KeraLuaState : ILuaState
{
	const string ObjMeta = "UniLua.object", ObjCache = "UniLua.objects", Helpers = "UniLua.helpers";
	const string HelperChunk = @"
local S, error, rawequal = {}, error, rawequal
local function check(a, ...) if rawequal(a, S) then error((...), 0) end return a, ... end
return S, function(f) return function(...) return check(f(...)) end end,
	function(t, k) return t[k] end, function(t, k, v) t[k] = v end, function(t) return #t end";
	const int HSentinel = 1, HWrap = 2, HGet = 3, HSet = 4, HLen = 5;

	static readonly Dictionary<IntPtr, WeakReference<KeraLuaState>> states = new Dictionary<IntPtr, WeakReference<KeraLuaState>>();
	static readonly List<KeraLuaState> mains = new List<KeraLuaState>();
	static readonly ConcurrentQueue<KeyValuePair<KeraLuaState, int>> deadAnchors = new ConcurrentQueue<KeyValuePair<KeraLuaState, int>>();
	static readonly Dictionary<CSharpFunctionDelegate, LuaFunction> functions = new Dictionary<CSharpFunctionDelegate, LuaFunction>();
	static readonly Dictionary<int, object> objects = new Dictionary<int, object>();
	static readonly Dictionary<object, int> objectIds = new Dictionary<object, int>(ReferenceEqualityComparer.Instance);
	static readonly LuaFunction gcObject = GcObject;
	static int nextObjectId, pruneAt = 64;

	readonly Lua L;
	readonly KeraLuaState main;
	int anchor = LuaDef.LUA_NOREF;
	int callbackDepth;

	KeraLuaState(Lua l, KeraLuaState main)
	{
		L = l;
		L.Encoding = Encoding.UTF8;
		this.main = main ?? this;
	}

	~KeraLuaState()
	{
		if(anchor != LuaDef.LUA_NOREF) deadAnchors.Enqueue(new KeyValuePair<KeraLuaState, int>(main, anchor));
	}

	internal static KeraLuaState NewMain()
	{
		var s = new KeraLuaState(new Lua(false), null);
		mains.Add(s);
		states[s.L.Handle] = new WeakReference<KeraLuaState>(s);
		var l = s.L;
		l.NewMetaTable(ObjMeta);
		l.PushCFunction(gcObject);
		l.SetField(-2, "__gc");
		l.Pop(1);
		l.NewTable();
		l.NewTable();
		l.PushString("v");
		l.SetField(-2, "__mode");
		l.SetMetaTable(-2);
		l.SetField((int)LuaRegistry.Index, ObjCache);
		// The wrapper of C# functions needs the base library's error and rawequal.
		l.OpenBasicLibrary();
		l.Pop(l.GetTop());
		l.CreateTable(5, 0);
		if(l.LoadString(HelperChunk, "=[C#]") != LuaStatus.OK || l.PCall(0, 5, 0) != LuaStatus.OK)
			throw new InvalidOperationException(l.ToString(-1, false));
		for(int i = 5; i >= 1; --i) l.RawSetInteger(-1 - i, i);
		l.SetField((int)LuaRegistry.Index, Helpers);
		return s;
	}

	// The ILuaState of a lua_State pointer; a thread's wrapper anchors the thread in the registry
	// for as long as the wrapper lives, so C# never holds a collected thread.
	static KeraLuaState Of(IntPtr p, KeraLuaState from = null, int index = 0)
	{
		KeraLuaState s;
		if(states.TryGetValue(p, out var weak) && weak.TryGetTarget(out s)) return s;
		while(deadAnchors.TryDequeue(out var dead)) dead.Key.L.Unref(LuaRegistry.Index, dead.Value);
		if(states.Count >= pruneAt) {
			foreach(var kv in new List<KeyValuePair<IntPtr, WeakReference<KeraLuaState>>>(states))
				if(!kv.Value.TryGetTarget(out s)) states.Remove(kv.Key);
			pruneAt = Math.Max(64, states.Count * 2);
		}
		var l = Lua.FromIntPtr(p);
		s = new KeraLuaState(l, Of(l.MainThread.Handle));
		if(from != null) {
			from.L.PushCopy(index);
			s.anchor = from.L.Ref(LuaRegistry.Index);
		} else {
			l.PushThread();
			s.anchor = l.Ref(LuaRegistry.Index);
		}
		states[p] = new WeakReference<KeraLuaState>(s);
		return s;
	}

	static int Invoke(CSharpFunctionDelegate f, IntPtr p)
	{
		var s = Of(p);
		string error;
		s.callbackDepth++;
		try {
			return f(s);
		} catch(LuaScriptException e) {
			error = e.Message;
		} catch(Exception e) {
			error = e.ToString();
		} finally {
			s.callbackDepth--;
		}
		s.L.CheckStack(3);
		s.PushHelper(HSentinel);
		s.L.PushString(error);
		return 2;
	}

	static int GcObject(IntPtr p)
	{
		var l = Lua.FromIntPtr(p);
		int id = Marshal.ReadInt32(l.ToUserData(1));
		if(objects.Remove(id, out var o) && objectIds.TryGetValue(o, out var current) && current == id) objectIds.Remove(o);
		return 0;
	}

	void PushHelper(int i)
	{
		L.GetField(LuaRegistry.Index, Helpers);
		L.RawGetInteger(-1, i);
		L.Remove(-2);
	}

	// pcall of the function and arguments on top; a Lua error becomes a C# exception.
	void Protected(int nargs, int nresults)
	{
		if(L.PCall(nargs, nresults, 0) != LuaStatus.OK) {
			var message = L.ToString(-1, false) ?? ("(error object is a " + L.TypeName(-1) + " value)");
			L.Pop(1);
			throw new LuaScriptException(message);
		}
	}

	// Plain tables without a metatable (the registry, most tables) are accessed directly.
	bool NeedsProtection(int index)
	{
		if(L.Type(index) != KLuaType.Table) return true;
		if(!L.GetMetaTable(index)) return false;
		L.Pop(1);
		return true;
	}

	int Shift(int level) { return callbackDepth > 0 && level > 0 ? 1 : 0; }

	void ArgError(int narg, string extra)
	{
		var ar = new LuaDebug();
		string name = null;
		if(L.GetStack(Shift(1), ref ar) != 0 && L.GetInfo("n", ref ar)) {
			name = ar.Name;
			if(ar.NameWhat == "method" && --narg == 0) L_Error("calling '" + name + "' on bad self (" + extra + ")");
		}
		L_Error("bad argument #" + narg + " to '" + (name ?? "?") + "' (" + extra + ")");
	}

	public int GetTop() { return L.GetTop(); }
	public void SetTop(int index) { L.SetTop(index); }
	public void Pop(int n) { L.Pop(n); }
	public int AbsIndex(int index) { return L.AbsIndex(index); }
	public void PushValue(int index) { L.PushCopy(index); }
	public void Insert(int index) { L.Insert(index); }
	public void Remove(int index) { L.Remove(index); }
	public void Replace(int index) { L.Replace(index); }
	public int UpvalueIndex(int i) { return LuaDef.LUA_REGISTRYINDEX - i; }

	public LuaType Type(int index)
	{
		var t = L.Type(index);
		if(t == KLuaType.UserData && L.TestUserData(index, ObjMeta) != IntPtr.Zero) return LuaType.LUA_TLIGHTUSERDATA;
		return (LuaType)(int)t;
	}
	public bool IsNil(int index) { return L.IsNil(index); }
	public bool IsNoneOrNil(int index) { return L.IsNoneOrNil(index); }
	public bool IsTable(int index) { return L.IsTable(index); }
	public bool IsFunction(int index) { return L.IsFunction(index); }
	public bool IsString(int index) { return L.IsString(index); }

	public double ToNumber(int index) { return L.ToNumber(index); }
	public int ToInteger(int index) { return L.IsInteger(index) ? (int)L.ToInteger(index) : (int)L.ToNumber(index); }
	public uint ToUnsigned(int index) { return L.IsInteger(index) ? (uint)L.ToInteger(index) : (uint)(long)L.ToNumber(index); }
	public ulong ToUInt64(int index) { return L.IsInteger(index) ? (ulong)L.ToInteger(index) : (ulong)(long)L.ToNumber(index); }
	public bool ToBoolean(int index) { return L.ToBoolean(index); }
	public string ToString(int index) { return L.ToString(index, false); }
	public ILuaState ToThread(int index)
	{
		var t = L.ToThread(index);
		return t == null ? null : Of(t.Handle, this, L.AbsIndex(index));
	}
	public object ToObject(int index)
	{
		switch(L.Type(index)) {
		case KLuaType.Boolean: return L.ToBoolean(index);
		case KLuaType.Number: return L.ToNumber(index);
		case KLuaType.String: return ToString(index);
		case KLuaType.UserData:
			var ud = L.TestUserData(index, ObjMeta);
			return ud != IntPtr.Zero && objects.TryGetValue(Marshal.ReadInt32(ud), out var o) ? o : null;
		}
		return null;
	}

	public void PushNil() { L.PushNil(); }
	// UniLua's numbers are all doubles; whole values go in as Lua integers so that they print and
	// index the way UniLua's did ("3", not "3.0").
	public void PushNumber(double n)
	{
		if(Math.Abs(n) < 9007199254740992.0 && n == Math.Floor(n)) L.PushInteger((long)n);
		else L.PushNumber(n);
	}
	public void PushInteger(int n) { L.PushInteger(n); }
	public void PushUnsigned(uint n) { L.PushInteger(n); }
	public void PushUInt64(ulong n) { L.PushInteger((long)n); }
	public void PushBoolean(bool b) { L.PushBoolean(b); }
	public void PushString(string s) { L.PushString(s); }
	/// <summary>
	/// This gives a full userdata, whereas UniLua pushes a true light userdata. While that userdata
	/// is alive, pushing the same object (by reference) again returns the cached one, so the two
	/// are raw-equal.
	/// </summary>
	public void PushLightUserData(object o)
	{
		if(o == null) { L.PushNil(); return; }
		if(objectIds.TryGetValue(o, out var id)) {
			L.GetField(LuaRegistry.Index, ObjCache);
			L.RawGetInteger(-1, id);
			L.Remove(-2);
			if(!L.IsNil(-1)) return;
			L.Pop(1);
		}
		id = ++nextObjectId;
		objects[id] = o;
		objectIds[o] = id;
		Marshal.WriteInt32(L.NewUserData(sizeof(int)), id);
		L.SetMetaTable(ObjMeta);
		L.GetField(LuaRegistry.Index, ObjCache);
		L.PushCopy(-2);
		L.RawSetInteger(-2, id);
		L.Pop(1);
	}
	public void PushCSharpFunction(CSharpFunctionDelegate f) { PushCSharpClosure(f, 0); }
	public void PushCSharpClosure(CSharpFunctionDelegate f, int n)
	{
		if(!functions.TryGetValue(f, out var native)) {
			native = p => Invoke(f, p);
			functions[f] = native;
		}
		L.PushCClosure(native, n);
		PushHelper(HWrap);
		L.Insert(-2);
		L.Call(1, 1);
	}

	public void NewTable() { L.NewTable(); }
	public void CreateTable(int narr, int nrec) { L.CreateTable(narr, nrec); }
	public void GetField(int index, string key)
	{
		if(!NeedsProtection(index)) { L.GetField(index, key); return; }
		index = L.AbsIndex(index);
		PushHelper(HGet);
		L.PushCopy(index);
		L.PushString(key);
		Protected(2, 1);
	}
	public void SetField(int index, string key)
	{
		if(!NeedsProtection(index)) { L.SetField(index, key); return; }
		index = L.AbsIndex(index);
		PushHelper(HSet);
		L.PushCopy(index);
		L.PushString(key);
		L.PushCopy(-4);
		Protected(3, 0);
		L.Pop(1);
	}
	public void GetTable(int index)
	{
		if(!NeedsProtection(index)) { L.GetTable(index); return; }
		index = L.AbsIndex(index);
		PushHelper(HGet);
		L.PushCopy(index);
		L.PushCopy(-3);
		Protected(2, 1);
		L.Remove(-2);
	}
	public void SetTable(int index)
	{
		if(!NeedsProtection(index)) { L.SetTable(index); return; }
		index = L.AbsIndex(index);
		PushHelper(HSet);
		L.PushCopy(index);
		L.PushCopy(-4);
		L.PushCopy(-4);
		Protected(3, 0);
		L.Pop(2);
	}
	public void RawGetI(int index, int n) { L.RawGetInteger(index, n); }
	public void GetGlobal(string name)
	{
		L.PushGlobalTable();
		GetField(-1, name);
		L.Remove(-2);
	}
	public void SetGlobal(string name)
	{
		L.PushGlobalTable();
		L.Insert(-2);
		SetField(-2, name);
		L.Pop(1);
	}
	public void SetMetaTable(int index) { L.SetMetaTable(index); }
	public bool Next(int index) { return L.Next(index); }
	public void Len(int index)
	{
		if(L.Type(index) == KLuaType.String || !NeedsProtection(index)) { L.PushLength(index); return; }
		index = L.AbsIndex(index);
		PushHelper(HLen);
		L.PushCopy(index);
		Protected(1, 1);
	}
	public string SetUpvalue(int funcIndex, int n) { return L.SetUpValue(funcIndex, n); }

	public void Call(int nargs, int nresults) { Protected(nargs, nresults); }
	public ThreadStatus PCall(int nargs, int nresults, int errfunc) { return (ThreadStatus)(int)L.PCall(nargs, nresults, errfunc); }
	public ILuaState NewThread()
	{
		var t = L.NewThread();
		return Of(t.Handle, this, L.GetTop());
	}
	public ThreadStatus Resume(ILuaState from, int nargs)
	{
		return (ThreadStatus)(int)L.Resume(from == null ? null : ((KeraLuaState)from).L, nargs);
	}
	public ThreadStatus Load(BytesLoadInfo info, string name, string mode) { return (ThreadStatus)(int)L.LoadBuffer(info.bytes, name, mode); }

	public void L_OpenLibs() { L.OpenLibs(); }
	public ThreadStatus L_LoadBuffer(string source, string name) { return (ThreadStatus)(int)L.LoadString(source, name); }
	public ThreadStatus L_LoadBytes(byte[] bytes, string name) { return (ThreadStatus)(int)L.LoadBuffer(bytes, name); }
	public ThreadStatus L_LoadString(string source) { return (ThreadStatus)(int)L.LoadString(source, source); }
	public ThreadStatus L_LoadFile(string path) { return (ThreadStatus)(int)L.LoadFile(path); }
	public void L_NewLib(NameFuncPair[] define)
	{
		L.CreateTable(0, define.Length);
		foreach(var pair in define) {
			PushCSharpFunction(pair.func);
			L.SetField(-2, pair.name);
		}
	}
	public void L_RequireF(string moduleName, CSharpFunctionDelegate openFunc, bool global)
	{
		L.GetSubTable((int)LuaRegistry.Index, "_LOADED");
		L.GetField(-1, moduleName);
		if(!L.ToBoolean(-1)) {
			L.Pop(1);
			PushCSharpFunction(openFunc);
			L.PushString(moduleName);
			Call(1, 1);
			L.PushCopy(-1);
			L.SetField(-3, moduleName);
		}
		L.Remove(-2);
		if(global) {
			L.PushCopy(-1);
			SetGlobal(moduleName);
		}
	}
	// Raises: the message, prefixed with the caller's position as luaL_error does, reaches Lua as an
	// error through the callback boundary (or the C# caller as an exception).
	public int L_Error(string message)
	{
		L_Where(1);
		var where = L.ToString(-1, false);
		L.Pop(1);
		throw new LuaScriptException(where + message);
	}
	public void L_ArgCheck(bool cond, int narg, string message) { if(!cond) ArgError(narg, message); }
	public double L_CheckNumber(int narg)
	{
		var n = L.ToNumberX(narg);
		if(n == null) ArgError(narg, "number expected, got " + (Type(narg) == LuaType.LUA_TLIGHTUSERDATA ? "light userdata" : L.TypeName(narg)));
		return n ?? 0;
	}
	// A C# function runs one level below its Lua wrapper, so levels seen from a callback skip it.
	public void L_Where(int level) { L.Where(level + Shift(level)); }
	public void L_Traceback(ILuaState otherLua, string message, int level)
	{
		var other = (KeraLuaState)otherLua;
		L.Traceback(other.L, message, level + (other == this ? Shift(level) : 0));
	}
	public int L_Len(int index)
	{
		Len(index);
		bool isInt = L.IsInteger(-1);
		int n = (int)L.ToInteger(-1);
		L.Pop(1);
		if(!isInt) L_Error("object length is not an integer");
		return n;
	}
	public int L_Ref(int t) { return L.Ref((LuaRegistry)t); }
	public void L_Unref(int t, int reference) { L.Unref((LuaRegistry)t, reference); }
}
}
