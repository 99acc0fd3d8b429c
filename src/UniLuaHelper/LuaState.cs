/*
 * Wraps one UniLua state and lets C# run chunks, call global and member functions by dotted path,
 * read global values and drive coroutines. States are built only through NewState. It opens the
 * standard libraries, creates the registry tables and the default index metatable that the table
 * and binder code reads, and sets the default error callback. Every run and call path hands error
 * text to the error callback, when one is set, and returns false. RequireDebugFunction also
 * installs C# versions of traceback, where and two print functions.
 */
using UnityEngine;
using UniLua;
using System;
using System.Text;

namespace UniLuaHelper
{
  public class LuaState
  {
    /// <summary>
    /// Private so that states come only from NewState, which fills lua_state_ and the registry
    /// setup the rest of the class relies on.
    /// </summary>
    private LuaState()
    { }

    //-------- properties --------
    public UniLua.ILuaState    lua_state      { get { return lua_state_; } }
    /// <summary>
    /// May be set to null; each reporting site checks for null first, so null silences reporting
    /// while the methods still return false.
    /// </summary>
    public Utility.ErrorCallbackDelegate       error_callback { get { return error_callback_; } set { error_callback_ = value; } }


    //-------- methods --------
    //requre c# binder
    public void Require<T>() where T : UniLuaBinder.BindInterface, new()
    {
      // When T is a reference type default(T) is null, so a new binder is made; LoadTo then
      // registers it into this state.
      T binder = null == default(T) ? new T() : default(T);
      binder.LoadTo(lua_state_);
    }

    //execute lua functions
    public bool DoFile(string path, params object[] arguments)
    {
      // Do loads the file first; only a successful load leaves the compiled chunk on the stack for
      // Do to push the arguments above and call.
      return Do(() => { return LoadFile(path); }, arguments);
    }
    public bool DoString(string str, params object[] arguments)
    {
      return Do(() => { return LoadString(str); }, arguments);
    }
    public bool DoBuffer(byte[] bytes, params object[] arguments)
    {
      return Do(() => { return LoadBuffer(bytes); }, arguments);
    }

    //load debug functions
    public void RequireDebugFunction()
    {
      // The debug table fetched here sits at -2 under the pushed function; SetField consumes the
      // function and Pop(1) drops the table. NewState has already opened the debug library.
      lua_state_.GetGlobal("debug");
      lua_state_.PushCSharpFunction(Traceback);
      lua_state_.SetField(-2, "traceback");
      lua_state_.Pop(1);

      lua_state_.PushCSharpFunction(Where);
      lua_state_.SetGlobal("where");

      lua_state_.PushCSharpFunction(PrintWarning);
      lua_state_.SetGlobal("print_warning");

      lua_state_.PushCSharpFunction(PrintError);
      lua_state_.SetGlobal("print_error");
    }

    //load unity functions
    public void RequireUnityClasses()
    {
      Require<UniLuaGlue.UnityClasses.GameObject>();
      Require<UniLuaGlue.UnityClasses.Quaternion>();
      Require<UniLuaGlue.UnityClasses.WWW>();
      Require<UniLuaGlue.UnityClasses.Input>();
      UnityClasses.KeyCode.RegisterTable(lua_state_);
    }
 
    //call function
    public bool CallFunction(string path, params object[] arguments)
    {
      object[] returns;
      // Return values are discarded by asking for zero of them.
      return CallFunction(path, out returns, 0, arguments);
    }
    public bool CallFunction(string path, out object[] returns, int return_count, params object[] arguments)
    {
      // CallFromGlobal gives null on success and the error text otherwise.
      var error_message = 
        LuaFunction.CallFromGlobal(lua_state_, path, out returns, return_count, arguments);
      if(error_message != null)
      {
        if(error_callback_ != null)  error_callback_(error_message);
        return false;
      }
      return true;
    }
    public bool CallMemberFunction(string path, string key, params object[] arguments)
    {
      object[] returns;
      return CallMemberFunction(path, key, out returns, 0, arguments);
    }
    public bool CallMemberFunction(string path, string key, out object[] returns, int return_count, params object[] arguments)
    {
      // Saved so that SetTop below discards the table, a non-function field and any leftover
      // values on every branch.
      int pre_top = lua_state_.GetTop();
      LuaTable.GetValueFromGlobal(lua_state_, path);

      string error_message;
      // A missing path, or one that passes through a non-table, resolves to nil and lands in the
      // not-table branch.
      if(lua_state_.IsTable(-1))
      {
        lua_state_.GetField(-1, key);
        if(lua_state_.IsFunction(-1))
        {
          // Copies the table as the first argument, matching Lua's colon call: path "player", key
          // "move" and two arguments run player.move(player, a, b) with an argument count of 3.
          lua_state_.PushValue(-2);
          LuaFunction.PushArguments(lua_state_, arguments);
          error_message = LuaFunction.CallFromStack(lua_state_, out returns, return_count, 1 + arguments.Length); 
        }
        else
        {
          returns = null;
          error_message = "UniLuaHelper.LuaState.CallMemberFunction() error: " + path + "." + key + " is not function.";
        }
      }
      else
      {
        returns = null;
        error_message = "UniLuaHelper.LuaState.CallMemberFunction() error: " + path + " is not table.";
      }

      lua_state_.SetTop(pre_top);
      if(error_message != null)
      {
        if(error_callback_ != null)  error_callback_(error_message);
        return false;
      }
      return true;
    }

    //globals API
    public string      GetString(string path)         { return LuaTable.GetStringFromGlobal(lua_state_, path); }
    public string      GetDecodedString(string path)  { return LuaTable.GetDecodedStringFromGlobal(lua_state_, path); }
    /// <summary>
    /// A missing path resolves to nil, which the standard conversions read as 0 here and in
    /// GetInteger, and as false in GetBoolean.
    /// </summary>
    public double      GetNumber(string path)         { return LuaTable.GetNumberFromGlobal(lua_state_, path); }
    public int         GetInteger(string path)        { return LuaTable.GetIntegerFromGlobal(lua_state_, path); }
    public bool        GetBoolean(string path)        { return LuaTable.GetBooleanFromGlobal(lua_state_, path); }
    public bool        IsNil(string path)             { return LuaTable.IsNilFromGlobal(lua_state_, path); }
    public LuaTable    GetTable(string path)          { return LuaTable.GetTableFromGlobal(lua_state_, path); }
    public LuaFunction GetFunction(string path)       { return LuaFunction.GetFunctionFromGlobal(lua_state_, path); }


    //-------- thread methods -------- 
    public LuaThread NewThread(string path)
    {
      // The new coroutine shares this state's globals, and SetFunction pushes the function at path
      // onto its stack, ready for the first resume.
      var thread = new LuaThread(lua_state_);
      thread.SetFunction(path);
      return thread;
    }
    public LuaThread StartThread(string path, params object[] arguments)
    {
      var thread = NewThread(path);
      // Runs the body up to its first yield or to its end before returning. The status is dropped,
      // so the thread's is_running and error_message must be checked instead.
      thread.Resume(arguments);
      return thread;
    }
    public ThreadStatus ResumeThread(LuaThread thread, params object[] arguments)
    {
      object[] returns;
      return ResumeThread(thread, out returns, 0, arguments);
    }
    public ThreadStatus ResumeThread(LuaThread thread, out object[] returns, int return_count, params object[] arguments)
    {
      var status = thread.Resume(out returns, return_count, arguments);
      return status;
    }


    //-------- File Static Methods --------
    public static LuaState NewState()
    {
      var state = new LuaState();
      state.lua_state_ = LuaAPI.NewState();
      // Order matters: the libraries must be open before RequireDebugFunction reads the debug
      // table, and the registry entries made next are read elsewhere, for example LuaTableRef by
      // LuaTable.GetTableFromGlobal.
      state.lua_state_.L_OpenLibs();
      state.InitializeBindTable();
      state.InitializeRefTable();
      state.InitializeDefaultIndexMetaFunction();
      state.error_callback_ = Utility.DefaultErrorCallback;

      return state;
    }

    private void InitializeBindTable()
    {
      lua_state_.NewTable();
      // SetField pops the new table, leaving the stack as it was.
      lua_state_.SetField(LuaDef.LUA_REGISTRYINDEX, "BindTable");
    }

    private void InitializeRefTable()
    {
      lua_state_.NewTable();
      lua_state_.SetField(LuaDef.LUA_REGISTRYINDEX, "LuaTableRef");
    }

    private void InitializeDefaultIndexMetaFunction()
    {
      // Room is preallocated for the one __index field. Missing keys on tables using this
      // metatable are routed to BindClassDefaultIndexMetaFunction.
      lua_state_.CreateTable(0, 1);
      {
        lua_state_.PushCSharpFunction(BindClassDefaultIndexMetaFunction);
        lua_state_.SetField(-2, "__index");
      }

      // Duplicated so that one copy goes to the registry and the other to the global of the same
      // name; each store pops one copy, leaving the stack balanced.
      lua_state_.PushValue(-1);
      lua_state_.SetField(LuaDef.LUA_REGISTRYINDEX, "BindClassDefaultMetaTable");
      lua_state_.SetGlobal("BindClassDefaultMetaTable");
    }

    private static int BindClassDefaultIndexMetaFunction(ILuaState lua)
    {
      // Lua passes the indexed table at 1 and the key at 2. Only string keys are logged, prefixed
      // with the location of the script code that did the lookup, from L_Where(1); every missing
      // key still reads as nil.
      if(lua.IsString(2))
      {
        var key = lua.ToString(2);
        lua.L_Where(1);
        var where = lua.ToString(-1);
        Debug.LogError(where + "'" + key + "' is not exists field.");
      }
      // Clearing the stack first leaves the pushed nil as the single returned value.
      lua.SetTop(0);
      lua.PushNil();
      return 1;
    }

    private bool LoadFile(string path) { return Load(() => lua_state_.L_LoadFile(path)); }

    private bool LoadString(string str) { return Load(() => lua_state_.L_LoadString(str)); }

    private bool LoadBuffer(byte[] bytes) { return Load(() => lua_state_.L_LoadBytes(bytes, "buffer")); }

    private bool Load(Func<ThreadStatus> func)
    {
      // On success the loaded chunk stays on top for Do. The top is rolled back only on failure,
      // so the error message is not left behind.
      var pre_top = lua_state_.GetTop();

      string error_message = null;
      try
      {
        // A non-OK status leaves the error message on top of the stack.
        if(func() != ThreadStatus.LUA_OK)  error_message = lua_state_.ToString(-1);
      }
      catch(Exception except)
      {
        error_message = except.Message;
      }

      if(error_message != null)
      {
        lua_state_.SetTop(pre_top);
        if(error_callback_ != null)  error_callback_(error_message);
        return false;
      }

      return true;
    }

    private bool Do(Func<bool> func, params object[] arguments)
    {
      // False means Load has already reported the error, so nothing more is reported here.
      if(func())
      {
        LuaFunction.PushArguments(lua_state_, arguments);
        object[] returns;
        // The chunk sits below the pushed arguments; its return values are not kept.
        var error_message = LuaFunction.CallFromStack(lua_state_, out returns, 0, arguments.Length);
        if(error_message != null)
        {
          if(error_callback_ != null)  error_callback_(error_message);
          return false;
        }
        return true;
      }
      return false;
    }

    private static int Traceback(ILuaState lua)
    {
      var cur_lua = lua;
      string message = string.Empty;
      int level = 1;
      // Follows debug.traceback([thread,] [message [, level]]). With three or more arguments the
      // first is taken as the thread and removed, which shifts message and level to 1 and 2.
      // Example: traceback(co, "msg", 2) traces co from level 2; with no arguments the message is
      // empty and the level is 1.
      if(lua.GetTop() >= 3)
      {
        cur_lua = lua.ToThread(1);
        lua.Remove(1);
      }
      if(lua.GetTop() >= 1)
      {
        message = lua.ToString(1);
        if(lua.GetTop() >= 2)
        {
          level = lua.ToInteger(2);
        }
      }
      // The string pushed by L_Traceback is then the only value on the stack, which is the one
      // result returned.
      lua.SetTop(0);
      lua.L_Traceback(cur_lua, message, level);
      return 1;
    }

    private static int Where(ILuaState lua)
    {
      // Level 1 is the Lua function that called where.
      int level = 1;
      if(lua.GetTop() >= 1)
      {
        level = lua.ToInteger(1);
      }
      lua.SetTop(0);
      lua.L_Where(level);
      return 1;
    }

    private static int PrintWarning(ILuaState lua)
    {
      string str;
      // ret is 0 after a clean conversion, so no values are returned to Lua. When a conversion
      // fails, str is null, nothing is logged and the value from L_Error is passed back.
      int ret = ToPrintString(lua, out str);
      if(str != null)
      {
        Debug.LogWarning(str);
      }
      return ret;
    }

    private static int PrintError(ILuaState lua)
    {
      string str;
      int ret = ToPrintString(lua, out str);
      if(str != null)
      {
        Debug.LogError(str);
      }
      return ret;
    }

    private static int ToPrintString(ILuaState lua, out string str)
    {
      var builder = new StringBuilder();
      int args_count = lua.GetTop();
      // tostring is fetched once and kept at index args_count + 1. Each pass copies it and the
      // argument, so Call consumes the copies and leaves one result to read and pop.
      lua.GetGlobal("tostring");

      for(int i = 1; i <= args_count; ++i)
      {
        lua.PushValue(-1);
        lua.PushValue(i);
        lua.Call(1, 1);
        var s = lua.ToString(-1);
        if(s == null)
        {
          str = null; 
          return lua.L_Error("'tostring' must return a string to 'print'");
        }
        // Arguments are joined with tabs as Lua's print does: print_error("a", 1, true) logs a, 1
        // and true separated by tabs. With no arguments an empty string is logged.
        if(i > 1)  builder.Append("\t");
        builder.Append(s);
        lua.Pop(1);
      }

      str = builder.ToString();
      return 0;
    }
    
    //-------- Fields --------
    private UniLua.ILuaState lua_state_;
    private Utility.ErrorCallbackDelegate error_callback_;
  }
}
