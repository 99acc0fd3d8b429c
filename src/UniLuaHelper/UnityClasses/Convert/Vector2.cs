/*
 * Converts UnityEngine.Vector2 to and from Lua. Push leaves the result of the Lua global
 * Vector2.New(x, y) on the stack, and Get reads x and y fields back from a table.
 */
using UniLua;
using UnityEngine;

namespace UniLuaHelper.UnityClasses.Convert
{
  public static class Vector2
  {
    public static void Push(ILuaState lua, UnityEngine.Vector2 vector)
    {
      lua.GetGlobal("Vector2");
      lua.GetField(-1, "New");
      lua.Remove(-2);

      lua.PushNumber(vector.x);
      lua.PushNumber(vector.y);
      lua.Call(2, 1);
    }
    public static UnityEngine.Vector2 Get(ILuaState lua, int index)
    {
      float x = 0, y = 0;
      if(lua.IsTable(index)) 
      {
        // Absolute so the two field pushes do not shift it. Missing or non-numeric fields read as
        // 0, and a non-table gives (0, 0).
        index = lua.AbsIndex(index);
        lua.GetField(index, "x");
        x = (float) lua.ToNumber(-1);
        lua.GetField(index, "y");
        y = (float) lua.ToNumber(-1);
        lua.Pop(2);
      }
      else
      {
        Debug.LogError("UniLuaHelper.UnityClasses.Vector2.Get() not table.");
      }
      return new UnityEngine.Vector2(x, y);
    }

  }
}
