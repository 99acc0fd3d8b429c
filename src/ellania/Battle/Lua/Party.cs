/*
 * Lua-facing wrapper for one battle Party. Guts, turn and hit-count state forward to the wrapped
 * party, and screen positions come from CalculatePosition2D with a depth derived from y.
 * GetMembers filters members with a search function chosen by the script.
 */
using System;
using UniLuaBinder;
using UniLua;
using ellania.Battle.Lua;

namespace ellania.Battle.Lua
{
	[Class("Battle.Party")]
	public class Party
	{
		Battle.Party instance_;
		
		public Party(Battle.Party instance)
		{
			instance_ = instance;
		}

		public int max_guts
		{
			get { return instance_.max_guts; }
		}

		public int guts
		{
			get { return instance_.guts; }
			set { instance_.guts = value; }
		}

		public bool own_turn
		{
			get { return instance_.own_turn; }
		}

		public int hit_count
		{
			get { return instance_.hit_count; }
		}

		public void AddHitCount()
		{
			instance_.AddHitCount();
		}

		/// <summary>
		/// Midpoint between the positions of slot 0 and slot 5, both computed for a 1 by 1 size.
		/// </summary>
		public UnityEngine.Vector3 GetVirtualCenterPosition()
		{
			var left = GetPosition(0, 1, 1);
			var right = GetPosition(5, 1, 1);
			return (left + right) * 0.5f;
		}

		public UnityEngine.Vector3 GetBossPosition()
		{
			return GetPosition(0, 2, 3) ;
		}

		public UnityEngine.Vector3 GetPosition(int index, int size_x, int size_y)
		{
			var pos = instance_.CalculatePosition2D(index, size_x, size_y);
			return new UnityEngine.Vector3(pos.x, pos.y, Battle.CharacterVisualObject.CalculatePositionZByY(pos.y));
		}

		/// <summary>
		/// Must be called with method syntax, because argument 1 has to be the wrapper table
		/// holding the C# object in _this. A Lua function in argument 2 is checked per character
		/// through CharacterCheck, and a delegate such as a GameSystem search entry is used
		/// directly. Anything else falls back to living members.
		/// </summary>
		public static int GetMembers(ILuaState lua)
		{
			if (!lua.IsTable(1))
			{
				return lua.L_Error("GetMembers() is not static.");
			}
			lua.GetField(1, "_this");
			var party = lua.ToObject(-1) as Party;
			lua.Pop(1);

			Func<Battle.Character, bool> search_function = null;
			if (lua.IsFunction(2))
			{
				// Trims the stack to end at the function in slot 2, because the lambda runs later,
				// inside GetCharacterArray.
				lua.SetTop(2);
				search_function = character => LuaCharacterUtility.CharacterCheck(lua, character);
			}
			else
			{
				search_function = UniLuaHelper.Utility.GetInstance(lua, 2) as Func<Battle.Character, bool>;
				if (search_function == null)
				{
					search_function = Battle.Party.CharacterIsAlive;
				}
			}
			var characters = party.GetInstance().GetCharacterArray(search_function);
			
			lua.SetTop(0);
			LuaCharacterUtility.PushCharacterArray(lua, characters);
			return 1;
		}

		public Battle.Party GetInstance()
		{
			return instance_;
		}
	}
}
