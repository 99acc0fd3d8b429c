/*
 * Exposes a C# battle-piece object to Lua as the library "Battle.BattlePieceData". LoadTo loads
 * the library through OpenLib and registers it. OpenLib builds a table of two functions and gives
 * it the shared default metatable from the registry. It makes the table its own __index and
 * records it as the bind table for the C# type. Each function expects a Lua table at argument 1
 * whose "_this" field holds the C# instance, calls into that instance, and returns one integer.
 */
using System;
using UnityEngine;
using UniLua;
using UniLuaBinder;
using UniLuaHelper;
using ellania.Battle.Lua;


namespace UniLuaGlue.Battle
{
    using Utility = UniLuaHelper.Utility;
	public class BattlePieceData
		: UniLuaBinder.BindInterface
	{
		private const string kLibName = "Battle.BattlePieceData";

		public void LoadTo(ILuaState lua)
		{
			lua.L_RequireF(kLibName, OpenLib, false);
			Utility.RegisterLib(lua, kLibName);
		}

		public static int OpenLib(ILuaState lua)
		{
			// Clears the stack so the new library table lands at index 1 and is the single value
			// returned at the end.
			lua.SetTop(0);

			NameFuncPair[] define_array = new NameFuncPair[]
			{
				new NameFuncPair("GetEffectValue", GetEffectValue),
new NameFuncPair("level", level),
			};

			lua.L_NewLib(define_array);
			lua.GetField(LuaDef.LUA_REGISTRYINDEX, "BindClassDefaultMetaTable");
			lua.SetMetaTable(-2);
			// A copy of the table is set as its own __index, so tables using it as a metatable
			// find GetEffectValue and level through it.
			lua.PushValue(-1);
			lua.SetField(-2, "__index");
			Utility.SetBindTable(lua, "ellania.Battle.Lua.BattlePieceData");

			return 1;
		}
		private static int GetEffectValue(ILuaState lua)
		{
			if (false == lua.IsTable(1))
			{
				return lua.L_Error("GetEffectValue() is not static.");
			}
			lua.GetField(1, "_this");
			ellania.Battle.Lua.BattlePieceData self = lua.ToObject(-1) as ellania.Battle.Lua.BattlePieceData;
			lua.Pop(1);

			// Argument 2 is read as a Lua integer and narrowed to Int32.
			System.Int32 effect_id = (System.Int32)lua.ToInteger(2);
			lua.SetTop(0);
			System.Int32 result = self.GetEffectValue(effect_id);
			lua.PushInteger(result);
			return 1;
		}
		private static int level(ILuaState lua)
		{
			if (false == lua.IsTable(1))
			{
				return lua.L_Error("level() is not static.");
			}
			lua.GetField(1, "_this");
			ellania.Battle.Lua.BattlePieceData self = lua.ToObject(-1) as ellania.Battle.Lua.BattlePieceData;
			lua.Pop(1);

			System.Int32 result = self.level;
			lua.SetTop(0);
			lua.PushInteger(result);
			return 1;
		}
	}
}
