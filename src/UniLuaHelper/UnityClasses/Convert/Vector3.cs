/*
 * Converts UnityEngine.Vector3 to and from Lua. Push leaves the result of the Lua global
 * Vector3.New(x, y, z) on the stack, and Get reads x, y and z fields from a table without changing
 * the stack.
 */
using UniLua;
using UnityEngine;

namespace UniLuaHelper.UnityClasses.Convert
{
  public static class Vector3
  {
    public static void Push(ILuaState lua, UnityEngine.Vector3 vector)
    {
      lua.GetGlobal("Vector3");
      lua.GetField(-1, "New");
      lua.Remove(-2);

      lua.PushNumber(vector.x);
      lua.PushNumber(vector.y);
      lua.PushNumber(vector.z);
      lua.Call(3, 1);
    }
    public static UnityEngine.Vector3 Get(ILuaState lua, int index)
    {
      float x = 0, y = 0, z = 0;
      if(lua.IsTable(index)) 
      {
        // Absolute so the three field pushes do not shift it. Missing or non-numeric fields read
        // as 0, and a non-table gives (0, 0, 0).
        index = lua.AbsIndex(index);
        lua.GetField(index, "x");
        x = (float) lua.ToNumber(-1);
        lua.GetField(index, "y");
        y = (float) lua.ToNumber(-1);
        lua.GetField(index, "z");
        z = (float) lua.ToNumber(-1);
        lua.Pop(3);
      }
      else
      {
        Debug.LogError("UniLuaHelper.UnityClasses.Vector3.Get() not table.");
      }
      return new UnityEngine.Vector3(x, y, z);
    }
  }
}
