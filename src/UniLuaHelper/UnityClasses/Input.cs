/*
 * Exposes Unity's static input queries to Lua. Most of them pass through directly, but the key
 * queries read the stack themselves so a key can be given either as a name string or as a KeyCode
 * number. A separate helper publishes the KeyCode enum to Lua as a table.
 */
using System;
using UnityEngine;
using UniLua;
using Convert = UniLuaHelper.UnityClasses.Convert;

namespace UniLuaHelper.UnityClasses
{
	[UniLuaBinder.Class("UnityClasses.Input")]
	public class Input
	{
		public static float GetAxis(string axis_name)
		{
			return UnityEngine.Input.GetAxis(axis_name);
		}

		public static float GetAxisRaw(string axis_name)
		{
			return UnityEngine.Input.GetAxisRaw(axis_name);
		}

		public static bool GetButton(string button_name)
		{
			return UnityEngine.Input.GetButton(button_name);
		}

		public static bool GetButtonDown(string button_name)
		{
			return UnityEngine.Input.GetButtonDown(button_name);
		}

		public static bool GetButtonUp(string button_name)
		{
			return UnityEngine.Input.GetButtonUp(button_name);
		}

		/// <summary>
		/// A string argument is looked up as a key name. Any other value is read as an integer and
		/// cast to KeyCode. The stack is then cleared and a single boolean is pushed.
		/// </summary>
		public static int GetKey(ILuaState lua)
		{
			bool ret = false;
			if (lua.Type(1) == LuaType.LUA_TSTRING) {
				ret = UnityEngine.Input.GetKey(lua.ToString(1));
			} else {
				ret = UnityEngine.Input.GetKey((UnityEngine.KeyCode)lua.ToInteger(1));
			}
			lua.SetTop(0);
			lua.PushBoolean(ret);
			
			return 1;
		}
		
		public static int GetKeyDown(ILuaState lua)
		{
			bool ret = false;
			if (lua.Type(1) == LuaType.LUA_TSTRING) {
				ret = UnityEngine.Input.GetKeyDown(lua.ToString(1));
			} else {
				ret = UnityEngine.Input.GetKeyDown((UnityEngine.KeyCode)lua.ToInteger(1));
			}
			lua.SetTop(0);
			lua.PushBoolean(ret);
			
			return 1;
		}

		public static int GetKeyUp(ILuaState lua)
		{
			bool ret = false;
			if (lua.Type(1) == LuaType.LUA_TSTRING) {
				ret = UnityEngine.Input.GetKeyUp(lua.ToString(1));
			} else {
				ret = UnityEngine.Input.GetKeyUp((UnityEngine.KeyCode)lua.ToInteger(1));
			}
			lua.SetTop(0);
			lua.PushBoolean(ret);
			
			return 1;
		}

		public static bool GetMouseButton(int button)
		{
			return UnityEngine.Input.GetMouseButton(button);
		}

		public static bool GetMouseButtonDown(int button)
		{
			return UnityEngine.Input.GetMouseButtonDown(button);
		}

		public static bool GetMouseButtonUp(int button)
		{
			return UnityEngine.Input.GetMouseButtonUp(button);
		}
	}

	public static class KeyCode
	{
		/// <summary>
		/// Builds a table from the KeyCode enum and stores it under the one global key
		/// "UnityClasses.KeyCode". The dot stays part of the key name and does not create a nested
		/// field.
		/// </summary>
		public static void RegisterTable(ILuaState lua)
		{
			Utility.CreateEnumLuaTable(lua, typeof(UnityEngine.KeyCode));
			lua.SetGlobal("UnityClasses.KeyCode");
		}
	}
}
