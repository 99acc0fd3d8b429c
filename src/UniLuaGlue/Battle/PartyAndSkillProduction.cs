/*
 * Exposes two battle objects to Lua as the libraries Battle.Party and Battle.SkillProduction,
 * which are built the same way. LoadTo requires each library through OpenLib and then registers
 * it. OpenLib builds the function table, gives it the shared default metatable, makes it its own
 * __index and binds it to a type name. Each wrapper expects an instance table as its first
 * argument. It recovers the C# object from that table's _this field, reads any further arguments,
 * clears the stack, calls the object and pushes at most one result.
 */
using System;
using UniLua;

namespace UniLuaGlue.Battle
{
	/// <summary>
	/// Lua library "Battle.Party"; each function forwards to the bound ellania.Battle.Lua.Party
	/// held in the instance's "_this" field.
	/// </summary>
	public class Party : UniLuaBinder.BindInterface
	{
		private const string kLibName = "Battle.Party";

		public Party()
		{
		}

		public void LoadTo(ILuaState lua)
		{
			// Passing false loads the module into package.loaded without also setting a global
			// variable of that name.
			lua.L_RequireF(kLibName, OpenLib, false);
			UniLuaHelper.Utility.RegisterLib(lua, kLibName);
		}

		public static int OpenLib(ILuaState lua)
		{
			lua.SetTop(0);
			NameFuncPair[] functions = new NameFuncPair[]
			{
				new NameFuncPair("AddHitCount", AddHitCount),
				new NameFuncPair("GetVirtualCenterPosition", GetVirtualCenterPosition),
				new NameFuncPair("GetBossPosition", GetBossPosition),
				new NameFuncPair("GetPosition", GetPosition),
				new NameFuncPair("GetMembers", ellania.Battle.Lua.Party.GetMembers),
				new NameFuncPair("GetInstance", GetInstance),
				new NameFuncPair("max_guts", max_guts),
				new NameFuncPair("guts", guts),
				new NameFuncPair("own_turn", own_turn),
				new NameFuncPair("hit_count", hit_count),
			};
			lua.L_NewLib(functions);
			// The shared default metatable is fetched from the Lua registry rather than from
			// the library table.
			lua.GetField(LuaDef.LUA_REGISTRYINDEX, "BindClassDefaultMetaTable");
			lua.SetMetaTable(-2);
			// This duplicates the library table and stores it as its own __index, which pops the
			// copy, so tables using this one as a metatable find these functions by name. Only the
			// library table is left on the stack, and it is the single value returned.
			lua.PushValue(-1);
			lua.SetField(-2, "__index");
			UniLuaHelper.Utility.SetBindTable(lua, "ellania.Battle.Lua.Party");
			return 1;
		}

		/// <summary>
		/// Reads field _this of argument 1 and pops it again, so the caller's stack is unchanged.
		/// The as-cast yields null when the field is missing or holds another type.
		/// </summary>
		private static ellania.Battle.Lua.Party ToSelf(ILuaState lua)
		{
			lua.GetField(1, "_this");
			ellania.Battle.Lua.Party self = lua.ToObject(-1) as ellania.Battle.Lua.Party;
			lua.Pop(1);
			return self;
		}

		private static int AddHitCount(ILuaState lua)
		{
			// A colon call such as party:AddHitCount() puts the instance table in slot 1. A dot
			// call without the instance stops here with a Lua error before ToSelf reads _this.
			if (!lua.IsTable(1))
			{
				return lua.L_Error("AddHitCount() is not static.");
			}
			ellania.Battle.Lua.Party self = ToSelf(lua);
			lua.SetTop(0);
			self.AddHitCount();
			return 0;
		}

		private static int GetVirtualCenterPosition(ILuaState lua)
		{
			if (!lua.IsTable(1))
			{
				return lua.L_Error("GetVirtualCenterPosition() is not static.");
			}
			ellania.Battle.Lua.Party self = ToSelf(lua);
			lua.SetTop(0);
			UnityEngine.Vector3 result = self.GetVirtualCenterPosition();
			UniLuaHelper.UnityClasses.Convert.Vector3.Push(lua, result);
			return 1;
		}

		private static int GetBossPosition(ILuaState lua)
		{
			if (!lua.IsTable(1))
			{
				return lua.L_Error("GetBossPosition() is not static.");
			}
			ellania.Battle.Lua.Party self = ToSelf(lua);
			lua.SetTop(0);
			UnityEngine.Vector3 result = self.GetBossPosition();
			UniLuaHelper.UnityClasses.Convert.Vector3.Push(lua, result);
			return 1;
		}

		private static int GetPosition(ILuaState lua)
		{
			if (!lua.IsTable(1))
			{
				return lua.L_Error("GetPosition() is not static.");
			}
			ellania.Battle.Lua.Party self = ToSelf(lua);
			// The three integers are read before SetTop(0) discards them. They are not
			// type-checked, so a missing or non-numeric argument gets whatever ToInteger converts
			// it to.
			int first = lua.ToInteger(2);
			int second = lua.ToInteger(3);
			int third = lua.ToInteger(4);
			lua.SetTop(0);
			UnityEngine.Vector3 result = self.GetPosition(first, second, third);
			UniLuaHelper.UnityClasses.Convert.Vector3.Push(lua, result);
			return 1;
		}

		private static int GetInstance(ILuaState lua)
		{
			if (!lua.IsTable(1))
			{
				return lua.L_Error("GetInstance() is not static.");
			}
			ellania.Battle.Lua.Party self = ToSelf(lua);
			lua.SetTop(0);
			ellania.Battle.Party instance = self.GetInstance();
			// The result is pushed as an instance of the binding named ellania.Battle.Party, not
			// as this Lua.Party wrapper.
			UniLuaHelper.Utility.PushInstance(lua, "ellania.Battle.Party", instance);
			return 1;
		}

		private static int max_guts(ILuaState lua)
		{
			if (!lua.IsTable(1))
			{
				return lua.L_Error("max_guts() is not static.");
			}
			ellania.Battle.Lua.Party self = ToSelf(lua);
			int value = self.max_guts;
			lua.SetTop(0);
			lua.PushInteger(value);
			return 1;
		}

		private static int guts(ILuaState lua)
		{
			if (!lua.IsTable(1))
			{
				return lua.L_Error("guts() is not static.");
			}
			ellania.Battle.Lua.Party self = ToSelf(lua);
			// With only self on the stack this acts as a getter. Any second argument turns it into
			// a setter. For example, party:guts() returns the integer and party:guts(3) stores 3.
			if (lua.GetTop() < 2)
			{
				int value = self.guts;
				lua.SetTop(0);
				lua.PushInteger(value);
				return 1;
			}
			int newValue = lua.ToInteger(2);
			self.guts = newValue;
			// Trimming the stack to slot 1 keeps the self table, so the setter returns it and
			// calls can chain, as in party:guts(3):hit_count().
			lua.SetTop(1);
			return 1;
		}

		private static int own_turn(ILuaState lua)
		{
			if (!lua.IsTable(1))
			{
				return lua.L_Error("own_turn() is not static.");
			}
			ellania.Battle.Lua.Party self = ToSelf(lua);
			bool value = self.own_turn;
			lua.SetTop(0);
			lua.PushBoolean(value);
			return 1;
		}

		private static int hit_count(ILuaState lua)
		{
			if (!lua.IsTable(1))
			{
				return lua.L_Error("hit_count() is not static.");
			}
			ellania.Battle.Lua.Party self = ToSelf(lua);
			int value = self.hit_count;
			lua.SetTop(0);
			lua.PushInteger(value);
			return 1;
		}
	}

	public class SkillProduction : UniLuaBinder.BindInterface
	{
		private const string kLibName = "Battle.SkillProduction";

		public SkillProduction()
		{
		}

		public void LoadTo(ILuaState lua)
		{
			lua.L_RequireF(kLibName, OpenLib, false);
			UniLuaHelper.Utility.RegisterLib(lua, kLibName);
		}

		public static int OpenLib(ILuaState lua)
		{
			lua.SetTop(0);
			NameFuncPair[] functions = new NameFuncPair[]
			{
				new NameFuncPair("Start", Start),
				new NameFuncPair("End", End),
				new NameFuncPair("is_running", is_running),
			};
			lua.L_NewLib(functions);
			lua.GetField(LuaDef.LUA_REGISTRYINDEX, "BindClassDefaultMetaTable");
			lua.SetMetaTable(-2);
			lua.PushValue(-1);
			lua.SetField(-2, "__index");
			UniLuaHelper.Utility.SetBindTable(lua, "ellania.Battle.Lua.SkillProduction");
			return 1;
		}

		private static ellania.Battle.Lua.SkillProduction ToSelf(ILuaState lua)
		{
			lua.GetField(1, "_this");
			ellania.Battle.Lua.SkillProduction self = lua.ToObject(-1) as ellania.Battle.Lua.SkillProduction;
			lua.Pop(1);
			return self;
		}

		private static int Start(ILuaState lua)
		{
			if (!lua.IsTable(1))
			{
				return lua.L_Error("Start() is not static.");
			}
			ellania.Battle.Lua.SkillProduction self = ToSelf(lua);
			// Argument 2 goes through Utility.GetInstance and is cast; anything that is not a
			// bound Character arrives as null. The time is a Lua number narrowed to float.
			ellania.Battle.Lua.Character character = UniLuaHelper.Utility.GetInstance(lua, 2) as ellania.Battle.Lua.Character;
			string name = lua.ToString(3);
			float time = (float)lua.ToNumber(4);
			lua.SetTop(0);
			self.Start(character, name, time);
			return 0;
		}

		private static int End(ILuaState lua)
		{
			if (!lua.IsTable(1))
			{
				return lua.L_Error("End() is not static.");
			}
			ellania.Battle.Lua.SkillProduction self = ToSelf(lua);
			lua.SetTop(0);
			self.End();
			return 0;
		}

		private static int is_running(ILuaState lua)
		{
			if (!lua.IsTable(1))
			{
				return lua.L_Error("is_running() is not static.");
			}
			ellania.Battle.Lua.SkillProduction self = ToSelf(lua);
			bool value = self.is_running;
			lua.SetTop(0);
			lua.PushBoolean(value);
			return 1;
		}
	}
}
