// Stand-in for UniLua (handed on to KeraLua): written from the callers in src/, not the real library.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UniLua
{
public interface ILuaState { }
public enum ThreadStatus { LUA_OK, LUA_YIELD }
public delegate int CSharpFunctionDelegate(ILuaState lua);
}
