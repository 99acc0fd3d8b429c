/*
 * Converts UnityEngine.Vector4 to and from Lua. Push calls the Lua global Vector4.New(x, y, z, w),
 * leaving its one result on the stack. Get reads x, y, z and w fields from a table and pops what
 * it pushed.
 */
using UniLua;
using UnityEngine;

namespace UniLuaHelper.UnityClasses.Convert
{
  public static class Vector4
  {
    public static void Push(ILuaState lua, UnityEngine.Vector4 vector)
    {
      lua.GetGlobal("Vector4");
      lua.GetField(-1, "New");
      lua.Remove(-2);

      lua.PushNumber(vector.x);
      lua.PushNumber(vector.y);
      lua.PushNumber(vector.z);
      lua.PushNumber(vector.w);
      lua.Call(4, 1);
    }
    public static UnityEngine.Vector4 Get(ILuaState lua, int index)
    {
      float x = 0, y = 0, z = 0, w = 0;
      if(lua.IsTable(index)) 
      {
        // Absolute so the four field pushes do not shift it. Missing or non-numeric fields read as
        // 0, and a non-table gives (0, 0, 0, 0).
        index = lua.AbsIndex(index);
        lua.GetField(index, "x");
        x = (float) lua.ToNumber(-1);
        lua.GetField(index, "y");
        y = (float) lua.ToNumber(-1);
        lua.GetField(index, "z");
        z = (float) lua.ToNumber(-1);
        lua.GetField(index, "w");
        w = (float) lua.ToNumber(-1);
        lua.Pop(4);
      }
      else
      {
        Debug.LogError("UniLuaHelper.UnityClasses.Vector4.Get() not table.");
      }
      return new UnityEngine.Vector4(x, y, z, w);
    }
  }
}
