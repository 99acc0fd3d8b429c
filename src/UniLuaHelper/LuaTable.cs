/*
 * Wraps a reference to a Lua table, reads its fields by string or integer key as C# values, and
 * resolves dotted paths such as "a.b.c" from the globals or from a table on the stack. Each
 * instance method saves the stack top, pushes the referenced table with the field above it,
 * converts the field and restores the top, so callers see no net stack change. The static
 * ...FromGlobal helpers rely on GetValueFromGlobal pushing exactly one value, which they pop
 * themselves. GetValue walks the path, replacing each container with its field, so the stack does
 * not grow with path depth.
 */
using UnityEngine;
using UniLua;
using System;

namespace UniLuaHelper
{
  public class LuaTable : LuaReference
  {
    //--------  constructor --------
    public LuaTable() :
      base()
    {}

    //-------- LuaTable API --------
    public LuaTable GetTable(string path)
    {
      LuaTable ret = null;

      int pre_top = lua.GetTop();

      PushReference();
      // GetValueFromTable resolves the path relative to this table and replaces the pushed
      // reference with the result.
      GetValueFromTable(lua, path);
      // A non-table result, including nil from a broken path, gives null.
      if(lua.IsTable(-1))
      {
        ret = new LuaTable();
        ret.PullReference(lua);
      }
       
      lua.SetTop(pre_top);
      return ret;
    }

    public LuaTable GetTable(int index)
    {
      LuaTable ret = null;

      int pre_top = lua.GetTop();

      PushReference();
      lua.PushInteger(index);
      // GetTable(-2) replaces the key with its value; Remove(-2) then drops the referenced table,
      // so the value is alone on top when it is wrapped.
      lua.GetTable(-2);
      lua.Remove(-2);
      if(lua.IsTable(-1))
      {
        ret = new LuaTable();
        ret.PullReference(lua);
      }

      lua.SetTop(pre_top);
      return ret;
    }

    public string GetString(string key)
    {
      // A missing key reads as nil. Restoring the top discards both the pushed table and the
      // field.
      var pre_top = lua.GetTop();
      GetReferenceLuaTableField(key);
      var ret = lua.ToString(-1);
      lua.SetTop(pre_top);
      return ret;
    }
    public string GetString(int key)
    {
      var pre_top = lua.GetTop();
      GetReferenceLuaTableField(key);
      var ret = lua.ToString(-1);
      lua.SetTop(pre_top);
      return ret;
    }
    public string GetDecodedString(string key)  { return Utility.DecodeString(GetString(key)); }
    public string GetDecodedString(int key)  { return Utility.DecodeString(GetString(key)); }

    public double GetNumber(string key)
    {
      var pre_top = lua.GetTop();
      GetReferenceLuaTableField(key);
      // Values that are not numbers convert to 0, the same as in GetInteger.
      var ret = lua.ToNumber(-1);
      lua.SetTop(pre_top);
      return ret;
    }
    public double GetNumber(int key)
    {
      var pre_top = lua.GetTop();
      GetReferenceLuaTableField(key);
      var ret = lua.ToNumber(-1);
      lua.SetTop(pre_top);
      return ret;
    }

    public int GetInteger(string key) {
      var pre_top = lua.GetTop();
      GetReferenceLuaTableField(key);
      var ret = lua.ToInteger(-1);
      lua.SetTop(pre_top);
      return ret;
    }
    public int GetInteger(int key) {
      var pre_top = lua.GetTop();
      GetReferenceLuaTableField(key);
      var ret = lua.ToInteger(-1);
      lua.SetTop(pre_top);
      return ret;
    }

    public bool GetBoolean(string key)
    {
      var pre_top = lua.GetTop();
      GetReferenceLuaTableField(key);
      // Only nil and false read as false; every other value, 0 included, reads as true.
      var ret = lua.ToBoolean(-1);
      lua.SetTop(pre_top);
      return ret;
    }
    public bool GetBoolean(int key)
    {
      var pre_top = lua.GetTop();
      GetReferenceLuaTableField(key);
      var ret = lua.ToBoolean(-1);
      lua.SetTop(pre_top);
      return ret;
    }

    public bool IsNil(string key)
    {
      var pre_top = lua.GetTop();
      GetReferenceLuaTableField(key);
      // A key absent from the table also counts as nil.
      var ret = lua.IsNil(-1);
      lua.SetTop(pre_top);
      return ret;
    }
    public bool IsNil(int key)
    {
      var pre_top = lua.GetTop();
      GetReferenceLuaTableField(key);
      var ret = lua.IsNil(-1);
      lua.SetTop(pre_top);
      return ret;
    }

    public LuaFunction GetFunction(string key)
    {
      var pre_top = lua.GetTop();
      GetReferenceLuaTableField(key);
      var ret = LuaFunction.Pull(lua);
      lua.SetTop(pre_top);
      return ret;
    }
    public LuaFunction GetFunction(int key)
    {
      var pre_top = lua.GetTop();
      GetReferenceLuaTableField(key);
      var ret = LuaFunction.Pull(lua);
      lua.SetTop(pre_top);
      return ret;
    }

    public string CallFunction(string key, out object[] returns, int return_count, params object[] arguments)
    {
      var pre_top = lua.GetTop();
      // The table stays below the function and is not passed to it, since CallFromStack gets only
      // the argument count. The result is the error text, or null on success, and no error
      // callback is invoked here.
      GetReferenceLuaTableField(key);
      LuaFunction.PushArguments(lua, arguments);
      var ret = LuaFunction.CallFromStack(lua, out returns, return_count, arguments.Length); 
      lua.SetTop(pre_top);
      return ret;
    }
    public string CallFunction(int key, out object[] returns, int return_count, params object[] arguments)
    {
      var pre_top = lua.GetTop();
      GetReferenceLuaTableField(key);
      LuaFunction.PushArguments(lua, arguments);
      var ret = LuaFunction.CallFromStack(lua, out returns, return_count, arguments.Length); 
      lua.SetTop(pre_top);
      return ret;
    }

    public string CallMemberFunction(string key, out object[] returns, int return_count, params object[] arguments)
    {
      var pre_top = lua.GetTop();
      GetReferenceLuaTableField(key);
      // Copies the table, now at -2 under the function, as the first argument, so the call runs as
      // t:key(...) with 1 + arguments.Length arguments.
      lua.PushValue(-2);
      LuaFunction.PushArguments(lua, arguments);
      var ret = LuaFunction.CallFromStack(lua, out returns, return_count, 1 + arguments.Length); 
      lua.SetTop(pre_top);
      return ret;
    }
    public string CallMemberFunction(int key, out object[] returns, int return_count, params object[] arguments)
    {
      var pre_top = lua.GetTop();
      GetReferenceLuaTableField(key);
      lua.PushValue(-2);
      LuaFunction.PushArguments(lua, arguments);
      var ret = LuaFunction.CallFromStack(lua, out returns, return_count, 1 + arguments.Length); 
      lua.SetTop(pre_top);
      return ret;
    }

    public int GetLength() {
      var pre_top = lua.GetTop();
      PushReference();
      // Len pushes the length of the value at -1, as Lua's # operator would give it, and ToInteger
      // reads that.
      lua.Len(-1);
      var ret = lua.ToInteger(-1);
      lua.SetTop(pre_top);
      return ret;
    }

    //-------- File Static Method --------
    public static LuaTable GetTableFromGlobal(ILuaState lua, string path)
    {
      LuaTable ret = null;

      int pre_top = lua.GetTop();

      // The registry's LuaTableRef table, created by LuaState.NewState, is pushed below the
      // resolved value before it is wrapped; SetTop then drops both.
      lua.GetField(LuaDef.LUA_REGISTRYINDEX, "LuaTableRef");
      GetValueFromGlobal(lua, path);
      if(lua.IsTable(-1))
      {
        ret = new LuaTable();
        ret.PullReference(lua);
      }
       
      lua.SetTop(pre_top);
      return ret;
    }

    public static LuaTable Pull(ILuaState lua)
    {
      LuaTable ret = null;
      // On a table, PullReference wraps the top value. Otherwise the top value is logged and
      // popped, and null is returned.
      if(lua.IsTable(-1))
      {
        ret = new LuaTable();
        ret.PullReference(lua);
      }
      else
      {
        Debug.LogError("UniLuaHelper.LuaTable.Pull() error: Lua stack top is not table.");
        lua.Pop(1);
      }
      return ret;
    }

    public static string GetStringFromGlobal(ILuaState lua, string path)
    {
      // GetValueFromGlobal always leaves exactly one value, so a single Pop rebalances the stack.
      GetValueFromGlobal(lua, path);
      var ret = lua.ToString(-1);
      lua.Pop(1);
      return ret;
    }
    public static string GetDecodedStringFromGlobal(ILuaState lua, string path)
    {
      return Utility.DecodeString(GetStringFromGlobal(lua, path));
    }

    public static double GetNumberFromGlobal(ILuaState lua, string path)
    {
      GetValueFromGlobal(lua, path);
      var ret = lua.ToNumber(-1);
      lua.Pop(1);
      return ret;
    }

    public static int GetIntegerFromGlobal(ILuaState lua, string path)
    {
      GetValueFromGlobal(lua, path);
      var ret = lua.ToInteger(-1);
      lua.Pop(1);
      return ret;
    }

    public static bool GetBooleanFromGlobal(ILuaState lua, string path)
    {
      GetValueFromGlobal(lua, path);
      var ret = lua.ToBoolean(-1);
      lua.Pop(1);
      return ret;
    }

    public static bool IsNilFromGlobal(ILuaState lua, string path)
    {
      GetValueFromGlobal(lua, path);
      var ret = lua.IsNil(-1);
      lua.Pop(1);
      return ret;
    }

    //-------- Internal Methods --------
    public static void GetValueFromGlobal(ILuaState lua, string path)
    {
      // Example: "a.b.c" fetches global a, then GetValue replaces it with a.b and then with a.b.c.
      // A single-segment path yields the global itself, of any type; a non-table partway along the
      // path yields nil.
      var parsed_path = path.Split(new char[] { '.' });
      lua.GetGlobal(parsed_path[0]);
      if(parsed_path.Length > 1)
      {
        if(lua.IsTable(-1))
        {
          GetValue(lua, parsed_path, 1);
        }
        else
        {
          lua.Pop(1);
          lua.PushNil();
        }
      }
    }

    public static void GetValueFromTable(ILuaState lua, string path)
    {
      // A non-table top is swapped for nil without reading the path; otherwise even the first
      // segment is looked up as a field of that table.
      if(lua.IsTable(-1))
      {
        var parsed_path = path.Split(new char[] { '.' });
        GetValue(lua, parsed_path, 0);
      }
      else
      {
        lua.Pop(1);
        lua.PushNil();
      }
    }

    private static void GetValue(ILuaState lua, string[] parsed_path, int index)
    {
      // Remove(-2) drops the container once its field is pushed, so one value stays on the stack
      // whatever the path depth.
      lua.GetField(-1, parsed_path[index]);
      lua.Remove(-2);

      ++index;
      // Recursion continues only while segments remain and the current value is a table; a scalar
      // partway along becomes nil.
      if(index < parsed_path.Length)
      {
        if(lua.IsTable(-1))
        {
          GetValue(lua, parsed_path, index);
        }
        else
        {
          lua.Pop(1);
          lua.PushNil();
        }
      }
    }

    private void GetReferenceLuaTableField(string key)
    {
      // Leaves two values: the referenced table at -2 and the field at -1. CallMemberFunction
      // relies on the table at -2 to pass it as self.
      PushReference();
      lua.GetField(-1, key);
    }

    private void GetReferenceLuaTableField(int key)
    {
      PushReference();
      // GetTable replaces the integer key with the value, so array slots such as t[1] can be read.
      lua.PushInteger(key);
      lua.GetTable(-2);
    }
  }
}
