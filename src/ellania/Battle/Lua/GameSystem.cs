/*
 * Exposes battle enums, random numbers and battle-scene services to Lua scripts. Most methods that
 * take an ILuaState clear the stack, push one table and return 1, the number of results handed
 * back to the script. The remaining methods are static wrappers that reach BattleScene.instance or
 * the global GameSystem instance, unwrapping Lua-side Character wrappers with GetInstance.
 * ReadyCalculateImagenaryDamage swaps the metatables of the bound character and party objects, so
 * later Lua calls on them reach either the imaginary-damage classes or the regular ones.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UniLuaBinder;
using UniLua;
using ellania.Battle.Lua;

namespace ellania.Battle.Lua
{
	[Class("Battle.GameSystem")]
	public class GameSystem
	{
		/// <summary>
		/// SetTop(0) discards any arguments so the enum table from CreateEnumLuaTable is the only
		/// value left, matching the return count of 1; the other Get...Table methods follow the
		/// same pattern.
		/// </summary>
		public static int GetCharacterClassTable(ILuaState lua)
		{
			lua.SetTop(0);
			UniLuaHelper.Utility.CreateEnumLuaTable(lua, typeof(CharacterClass));
			return 1;
		}

		public static int GetCharacterSexTable(ILuaState lua)
		{
			lua.SetTop(0);
			UniLuaHelper.Utility.CreateEnumLuaTable(lua, typeof(CharacterSex));
			return 1;
		}

		public static int GetCharacterGroupTable(ILuaState lua)
		{
			lua.SetTop(0);
			UniLuaHelper.Utility.CreateEnumLuaTable(lua, typeof(CharacterGroup));
			return 1;
		}

		public static int GetAttackAreaTable(ILuaState lua)
		{
			lua.SetTop(0);
			UniLuaHelper.Utility.CreateEnumLuaTable(lua, typeof(Battle.Party.AttackArea));
			return 1;
		}

		/// <summary>
		/// Builds a table mapping search names to C# delegates pushed as light userdata, so a
		/// script can pass an entry as the search argument of Party.GetMembers, which casts
		/// argument 2 to the same delegate type.
		/// </summary>
		public static int GetCharacterSearchCFunctionTable(ILuaState lua)
		{
			var CharacterSearchTable = new KeyValuePair<string, Func<Battle.Character, bool>>[]
			{
				new KeyValuePair<string, Func<Battle.Character, bool>>("IsAlive", Battle.Party.CharacterIsAlive),
				new KeyValuePair<string, Func<Battle.Character, bool>>("IsDead", Battle.Party.CharacterIsDead),
			};
			
			lua.SetTop(0);
			lua.NewTable();
			foreach (var pair in CharacterSearchTable)
			{
				lua.PushLightUserData(pair.Value);
				lua.SetField(-2, pair.Key);
			}
			return 1;
		}

		public static int GetDamageNumberStyleTable(ILuaState lua)
		{
			lua.SetTop(0);
			UniLuaHelper.Utility.CreateEnumLuaTable(lua, typeof(DamageNumber.Style));
			return 1;
		}

		public static int GetBufferKindTable(ILuaState lua)
		{
			lua.SetTop(0);
			UniLuaHelper.Utility.CreateEnumLuaTable(lua, typeof(CharacterBuffer.Kind));
			return 1;
		}

		public static int GetBufferSideTable(ILuaState lua)
		{
			lua.SetTop(0);
			UniLuaHelper.Utility.CreateEnumLuaTable(lua, typeof(CharacterBuffer.Side));
			return 1;
		}

		public static int GetAbilityConditionTypeTable(ILuaState lua)
		{
			lua.SetTop(0);
			UniLuaHelper.Utility.CreateEnumLuaTable(lua, typeof(AbilityData.ConditionType));
			return 1;
		}

		public static int GetMessageWindowAlignTable(ILuaState lua)
		{
			lua.SetTop(0);
			UniLuaHelper.Utility.CreateEnumLuaTable(lua, typeof(Battle.MessageWindow.Align));
			return 1;
		}

		/// <summary>
		/// Follows the argument rules of Lua's math.random but draws from
		/// BattleScene.instance.random.
		/// </summary>
		public static int LuaMathRandom(ILuaState lua)
		{
			var random = BattleScene.instance.random;
			// The draw happens before the argument count is checked, so every call advances the
			// generator once, even one that ends in an error.
			double rand = random.NextDouble();
			switch (lua.GetTop())
			{
				case 0:
					lua.PushNumber(rand);
					break;
				case 1:
				{
					// With one argument u the result is an integer in [1, u]: for u = 6 and rand =
					// 0.5, floor(3.0) + 1 = 4.
					double u = lua.L_CheckNumber(1);
					lua.L_ArgCheck(1.0 <= u, 1, "interval is empty");
					lua.PushNumber(Math.Floor(rand * u) + 1.0);
					break;
				}
				case 2:
				{
					double bl = lua.L_CheckNumber(1);
					double bu = lua.L_CheckNumber(2);
					lua.L_ArgCheck(bl <= bu, 2, "interval is empty");
					// The range [bl, bu] is inclusive: for bl = 3, bu = 5 and rand = 0.9,
					// floor(2.7) + 3 = 5.
					lua.PushNumber(Math.Floor(rand * ((bu - bl) + 1.0)) + bl);
					break;
				}
				default:
					return lua.L_Error("wrong number of arguments");
			}
			return 1;
		}

		#region BattleSystemFunction

		public static float GetHitCountRate()
		{
			return BattleScene.instance.settings.hit_count_rate_;
		}

		public static float GetClassRate(int agent_class, int target_class)
		{
			return BattleScene.GetClassRate((CharacterClass)agent_class, (CharacterClass)target_class);
		}

		#endregion

		#region GameSystemFunction.

		public static void PlaySe(AudioClip clip)
		{
			global::GameSystem.instance.audio_system.PlaySe(clip);
		}

		public static void PlayVoice(AudioClip clip)
		{
			global::GameSystem.instance.audio_system.PlayVoice(clip);
		}

		public static AudioClip GetAudioClip(string name)
		{
			return BattleScene.instance.GetSeClip(name);
		}

		/// <summary>
		/// A missing effect is only logged, and the wrapper is built around the null result, so the
		/// script still receives an EffectObject.
		/// </summary>
		public static EffectObject SpawnEffect(string name)
		{
			var effect = BattleScene.instance.effect_pool.SpawnEffect(name);
			if (effect == null)
			{
				Debug.LogWarning("effect '" + name + "' not found.");
			}
			return new EffectObject(effect);
		}

		public static void SpawnJyaraJyaraObject(Character lua_agent, Character lua_target, int kind, bool fencer)
		{
			BattleScene.instance.SpawnJyaraJyaraObject(lua_agent.GetInstance(), lua_target.GetInstance(), kind, fencer);
		}

		public static void CriticalHit(Vector3 position)
		{
			BattleScene.instance.CriticalHit(position);
		}
		
		public static void CooperationAttackHit(Vector3 position, bool level_up)
		{
			BattleScene.instance.CooperationAttackHit(position, level_up);
		}

		public static void SpawnBlockObject(Vector3 position)
		{
			BattleScene.instance.SpawnBlockObject(position);
		}

		public static Move2DCamera GetCamera()
		{
			return new Move2DCamera(BattleScene.instance.default_camera);
		}

		public static SkillProduction GetSkillProduction()
		{
			return new SkillProduction(BattleScene.instance.skill_production);
		}

		public static MessageWindow GetMessageWindow()
		{
			return new MessageWindow(BattleScene.instance.message_window);
		}

		public static void WaitOtherCharacer(Character lua_character)
		{
			BattleScene.instance.WaitOtherCharacer(lua_character.GetInstance());
		}

		public static void ReleaseWaitCharacer()
		{
			BattleScene.instance.ReleaseWaitCharacer();
		}

		/// <summary>
		/// Argument 1 selects the class set: true takes ImaginaryDamageCharacter and
		/// ImaginaryDamageParty from the global Battle table, and false takes Character and Party.
		/// </summary>
		public static int ReadyCalculateImagenaryDamage(ILuaState lua)
		{
			bool front = lua.ToBoolean(1);
			lua.SetTop(0);

			var scene = BattleScene.instance;

			// Leaves the chosen class table alone at stack index 1, where SetCharacterTable and
			// SetPartyTable read it as the metatable to assign.
			lua.GetGlobal("Battle");
			lua.GetField(1, front ? "ImaginaryDamageCharacter": "Character") ;
			lua.Remove(1);

			SetPartyCharacterTable(lua, scene.player_party);
			SetPartyCharacterTable(lua, scene.enemy_party);
			var character = scene.pursuit_character;
			if (character != null)
			{
				SetCharacterTable(lua, character);
			}

			// Also stores the chosen table in the registry's BindTable under the wrapper type's
			// full name, alongside the metatables just set on existing objects.
			lua.GetField(LuaDef.LUA_REGISTRYINDEX, "BindTable");
			lua.PushValue(1);
			lua.SetField(-2, "ellania.Battle.Lua.Character");

			lua.SetTop(0);

			lua.GetGlobal("Battle");
			lua.GetField(1, front ? "ImaginaryDamageParty": "Party") ;
			lua.Remove(1);

			SetPartyTable(lua, scene.player_party);
			SetPartyTable(lua, scene.enemy_party);

			lua.GetField(LuaDef.LUA_REGISTRYINDEX, "BindTable");
			lua.PushValue(1);
			lua.SetField(-2, "ellania.Battle.Lua.Party");

			lua.SetTop(0);
			return 0;
		}

		static void SetPartyCharacterTable(ILuaState lua, Battle.Party party)
		{
			var characters = party.characters;
			for (int i = 0; i < characters.Length; ++i)
			{
				SetCharacterTable(lua, characters[i]);
			}
		}

		/// <summary>
		/// Expects the class table at index 1. It pushes the character's table and a copy of the
		/// class table, and SetMetaTable pops that copy into the character table. Pop then removes
		/// the character table, leaving the stack as before.
		/// </summary>
		static void SetCharacterTable(ILuaState lua, Battle.Character character)
		{
			character.PushLuaTable(lua);
			lua.PushValue(1);
			lua.SetMetaTable(-2);
			lua.Pop(1);
		}

		static void SetPartyTable(ILuaState lua, Battle.Party party)
		{
			party.PushLuaTable(lua);
			lua.PushValue(1);
			lua.SetMetaTable(-2);
			lua.Pop(1);
		}

		/// <summary>
		/// Only the source's opponent party is visited; the source's own party keeps its
		/// imaginary-damage state.
		/// </summary>
		public static void ResetImaginaryDamage(Character lua_source)
		{
			var source = lua_source.GetInstance();
			var targets = source.party.opponent_party.characters;
			for (int i = 0; i < targets.Length; ++i)
			{
				targets[i].ResetImaginaryDamage(source);
			}
		}

		#endregion
	}
}
