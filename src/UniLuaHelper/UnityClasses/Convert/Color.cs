/*
 * Converts UnityEngine.Color to and from Lua tables with r, g, b and a fields. Push leaves a new
 * plain table on the stack. Get reads such a table at a given index and leaves the stack as it
 * found it.
 */
using UniLua;
using UnityEngine;

namespace UniLuaHelper.UnityClasses.Convert
{
  public class Color
  {
    public Color()
    {}
    public static void Push(ILuaState lua, UnityEngine.Color color)
    {
      lua.NewTable();
      lua.PushNumber(color.r);
      lua.SetField(-2, "r");
      lua.PushNumber(color.g);
      lua.SetField(-2, "g");
      lua.PushNumber(color.b);
      lua.SetField(-2, "b");
      lua.PushNumber(color.a);
      lua.SetField(-2, "a");
    }
    public static UnityEngine.Color Get(ILuaState lua, int index)
    {
      float r = 0, g = 0, b = 0, a = 0;
      if(lua.IsTable(index))
      {
        // Made absolute because each GetField push would shift a negative index; with -1, the
        // second read would target the pushed r value. Fields that are not numbers read as 0, and
        // a non-table gives a color of all zeros.
        index = lua.AbsIndex(index);
        lua.GetField(index, "r");
        r = (float) lua.ToNumber(-1);
        lua.GetField(index, "g");
        g = (float) lua.ToNumber(-1);
        lua.GetField(index, "b");
        b = (float) lua.ToNumber(-1);
        lua.GetField(index, "a");
        a = (float) lua.ToNumber(-1);
        lua.Pop(4);
      }
      else
      {
        Debug.LogError("UniLuaHelper.UnityClasses.Color.Pull() not table.");
      }
      return new UnityEngine.Color(r, g, b, a);
    }
  }
}
