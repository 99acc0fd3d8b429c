// Stand-in for UniLua (handed on to KeraLua): written from the callers in src/, not the real library.
// The API mirrors the Lua C API (same stack indices, pseudo-indices and status codes); the work is
// done by real Lua 5.4 through KeraLua, see KeraLuaState.cs.
using System;

namespace UniLua
{
public enum ThreadStatus { LUA_OK, LUA_YIELD, LUA_ERRRUN, LUA_ERRSYNTAX, LUA_ERRMEM, LUA_ERRERR, LUA_ERRFILE }

// Same numbers as Lua's own type tags; LUA_TUINT64 is UniLua's own 64-bit tag, which Lua 5.4
// integers replace, so Type() never answers it.
public enum LuaType { LUA_TNONE = -1, LUA_TNIL, LUA_TBOOLEAN, LUA_TLIGHTUSERDATA, LUA_TNUMBER, LUA_TSTRING,
	LUA_TTABLE, LUA_TFUNCTION, LUA_TUSERDATA, LUA_TTHREAD, LUA_TUINT64 }

public delegate int CSharpFunctionDelegate(ILuaState lua);

public static class LuaDef
{
	public const int LUA_MULTRET = -1;
	public const int LUA_NOREF = -2;
	public const int LUA_REGISTRYINDEX = -1001000;
}

public class NameFuncPair
{
	public string name;
	public CSharpFunctionDelegate func;
	public NameFuncPair(string name, CSharpFunctionDelegate func) { this.name = name; this.func = func; }
}

public class BytesLoadInfo
{
	public readonly byte[] bytes;
	public BytesLoadInfo(byte[] bytes) { this.bytes = bytes; }
}

public static class LuaAPI
{
	public static ILuaState NewState() { return KeraLuaState.NewMain(); }
}

public interface ILuaState
{
	int GetTop();
	void SetTop(int index);
	void Pop(int n);
	int AbsIndex(int index);
	void PushValue(int index);
	void Insert(int index);
	void Remove(int index);
	void Replace(int index);
	int UpvalueIndex(int i);

	LuaType Type(int index);
	bool IsNil(int index);
	bool IsNoneOrNil(int index);
	bool IsTable(int index);
	bool IsFunction(int index);
	bool IsString(int index);

	double ToNumber(int index);
	int ToInteger(int index);
	uint ToUnsigned(int index);
	ulong ToUInt64(int index);
	bool ToBoolean(int index);
	string ToString(int index);
	object ToObject(int index);
	ILuaState ToThread(int index);

	void PushNil();
	void PushNumber(double n);
	void PushInteger(int n);
	void PushUnsigned(uint n);
	void PushUInt64(ulong n);
	void PushBoolean(bool b);
	void PushString(string s);
	void PushLightUserData(object o);
	void PushCSharpFunction(CSharpFunctionDelegate f);
	void PushCSharpClosure(CSharpFunctionDelegate f, int n);

	void NewTable();
	void CreateTable(int narr, int nrec);
	void GetField(int index, string key);
	void SetField(int index, string key);
	void GetTable(int index);
	void SetTable(int index);
	void RawGetI(int index, int n);
	void GetGlobal(string name);
	void SetGlobal(string name);
	void SetMetaTable(int index);
	bool Next(int index);
	void Len(int index);
	string SetUpvalue(int funcIndex, int n);

	void Call(int nargs, int nresults);
	ThreadStatus PCall(int nargs, int nresults, int errfunc);
	ILuaState NewThread();
	ThreadStatus Resume(ILuaState from, int nargs);
	ThreadStatus Load(BytesLoadInfo info, string name, string mode);

	void L_OpenLibs();
	ThreadStatus L_LoadBuffer(string source, string name);
	ThreadStatus L_LoadBytes(byte[] bytes, string name);
	ThreadStatus L_LoadString(string source);
	ThreadStatus L_LoadFile(string path);
	void L_NewLib(NameFuncPair[] define);
	void L_RequireF(string moduleName, CSharpFunctionDelegate openFunc, bool global);
	int L_Error(string message);
	void L_ArgCheck(bool cond, int narg, string message);
	double L_CheckNumber(int narg);
	void L_Where(int level);
	void L_Traceback(ILuaState otherLua, string message, int level);
	int L_Len(int index);
	int L_Ref(int t);
	void L_Unref(int t, int reference);
}
}
