/*
 * Converts UnityEngine.Quaternion to and from Lua. Push builds the value by calling the Lua global
 * Quaternion.New with x, y, z and w, leaving its single result on the stack. Get reads x, y, z and
 * w fields from any table at the given index.
 */
using UniLua;
using UnityEngine;

namespace UniLuaHelper.UnityClasses.Convert
{
  public static class Quaternion
  {
    public static void Push(ILuaState lua, UnityEngine.Quaternion quaternion)
    {
      lua.GetGlobal("Quaternion");
      lua.GetField(-1, "New");
      // Dropping the Quaternion table leaves New alone below the four arguments pushed next.
      lua.Remove(-2);

      lua.PushNumber(quaternion.x);
      lua.PushNumber(quaternion.y);
      lua.PushNumber(quaternion.z);
      lua.PushNumber(quaternion.w);
      lua.Call(4, 1);
    }
    public static UnityEngine.Quaternion Get(ILuaState lua, int index)
    {
      float x = 0, y = 0, z = 0, w = 0;
      if(lua.IsTable(index)) 
      {
        // An absolute index keeps the target fixed while the four field reads push above it, and
        // Pop(4) removes them. A non-table gives (0, 0, 0, 0).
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
        Debug.LogError("UniLuaHelper.UnityClasses.Quaternion.Get() not table.");
      }
      return new UnityEngine.Quaternion(x, y, z, w);
    }
  }
}
