/*
 * Enemy character that keeps its HP gauge in step with hp and picks actions through a Lua
 * coroutine. LoadAILuaFunction loads the AI script from the asset bundle and starts
 * Battle.AICoroutine with it, this character's Lua table and the opposing party's table. Each
 * later ResumeAI call resumes it and turns one yield into an AIResult; without a running
 * coroutine, ResumeAI falls back to a built-in pattern.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using PathologicalGames;
using UniLua;
using UniLuaHelper;

namespace ellania.Battle {
	public class EnemyCharacter : Character {
		public class AIResult {
			public string action_name_;
			public object[] action_arguments_;
			public AIResult(string action_name, object[] action_arguments) {
				action_name_ = action_name;
				action_arguments_ = action_arguments;
			}
		}

		LuaThread ai_thread_ = null;
		bool ai_dummy_attack_flag_ = false;

		public override int hp {
            get { return base.hp; }
			set {
				base.hp = value;
				hp_gauge_.now = hp;
			}
		}

		[SerializeField] DelayBarGauge hp_gauge_ = null;
		[SerializeField] tk2dSprite class_icon_ = null;
		[SerializeField] tk2dSprite boss_sign_ = null;
		

		Character next_target_ = null;
		public Character next_target {
			get { return next_target_; }
			set { next_target_ = value; }
		}
		bool pvp_ = false;
		public bool pvp { set { pvp_ = value; } }

        public override void SetData(CharacterData data, AssetBundleInterface asset_bundle, tk2dSpriteCollectionData cutin_sprite_collection) {
			base.SetData(data, asset_bundle, cutin_sprite_collection);
			if (data_ != null) {
				hp_gauge_.max = max_hp;
				hp_gauge_.SetNowDirect(hp);
				Utility.SetCharacterClassSprite(class_icon_, data_.character_class_);
				boss_sign_.gameObject.SetActive(data.boss_flag_);
			}
			// pvp must be set before SetData for the script load to be skipped; a pvp enemy then
			// uses only the built-in pattern.
			if (asset_bundle_ != null && !pvp_) {
				LoadAILuaFunction();
			}
		}

		public void LoadAILuaFunction() {
			string ai_file_name = "ai.lua";
			if (!string.IsNullOrEmpty(data.ai_name_)) {
				ai_file_name = data.ai_name_ + ".lua";
			}
			var asset = asset_bundle_.Load(ai_file_name) as TextAsset;
			if (asset != null && asset.text != null) {
				var thread = new LuaThread(lua_table_.lua);
				var state = thread.lua_state;
				var error = ellania.Battle.Lua.ActionScriptUtility.LoadLuaFunctionWithNewEnvTable(state, asset.text, data_.asset_id_ + "/" + ai_file_name);
				if (error != null) {
					Debug.LogWarning("LoadAILuaFunction() error: " + error + "\n id=" + data_.asset_id_ + " file name=" + ai_file_name);
					return;
				}

				// With the loaded script on top, these calls fetch Battle.AICoroutine, drop the
				// Battle table and move AICoroutine beneath the script, so the two tables pushed
				// next follow as arguments.
				state.GetGlobal("Battle");
				state.GetField(-1, "AICoroutine");
				state.Remove(-2);
				state.Insert(-2);

				lua_table_.Push(state);
				party.opponent_party.PushLuaTable(state);

				object[] yield_results;
				ThreadStatus ais_res = thread.ResumeFromStack(out yield_results, 2, 3);
				// If the first run finishes or fails without yielding, no thread is kept and
				// ResumeAI uses the built-in pattern.
				if (ais_res != ThreadStatus.LUA_YIELD) {
					thread = null;
				}
				// The loop below discards results until one is null. With no thread that takes two
				// calls: the first flips the dummy flag on and returns attack, the second flips it
				// off.
				ai_thread_ = thread;
				while (ResumeAI() != null) ;
			}
			else {
				Debug.Log("LoadAILuaFunction() error: Can't file open. id=" + data.asset_id_ + " file name=" + ai_file_name);
			}
		}

		public AIResult ResumeAI() {
			AIResult ai_result = null;
			if (ai_thread_ != null) {
				var state = ai_thread_.lua_state;
				var status = state.Resume(null, 0);
				if (status == ThreadStatus.LUA_YIELD) {
                    // A yield passes the action name at stack index 1 and an optional argument
                    // table at index 2; an empty name gives no result.
                    var action_name = state.ToString(1);
					if (!string.IsNullOrEmpty(action_name)) {
						object[] action_arguments;
						if (state.IsTable(2)) {
							// Finds the largest numeric key and reads that many positional
							// arguments; for a table {"a", "b"} the keys 1 and 2 give two
							// arguments.
							var max = 0.0;
							state.PushNil();
							while (state.Next(2)) {
								state.Pop(1);
								if (state.Type(-1) == LuaType.LUA_TNUMBER) {
									var value = state.ToNumber(-1);
									if (value > max) max = value;
								}
							}
							int argc = Convert.ToInt32(max);
							action_arguments = new object[argc];
							for (int i = 0; i < argc; ++i) {
								state.PushInteger(1 + i);
								state.GetTable(2);
								action_arguments[i] = UniLuaHelper.Utility.ToObject(state, -1);
								state.Pop(1);
							}
						}
						else {
							action_arguments = new object[]{};
						}
						ai_result = new AIResult(action_name, action_arguments);
					}
				}
				else {
					// LUA_OK means the coroutine returned; any other status leaves an error
					// message on top. Either way the thread is dropped.
					if (status != ThreadStatus.LUA_OK) {
						var error_message = state.ToString(-1);
						Debug.LogError(error_message);
					}
					ai_thread_ = null;
				}
			}
			else {
				// Flipping every call means only every second call returns an action; the others
				// return null.
				ai_dummy_attack_flag_ = !ai_dummy_attack_flag_;
				string dummy_action_name = "attack";
				if (ai_dummy_attack_flag_) {
					if (pvp_) {
						var targets = party.opponent_party.GetCharacterArray(Party.CharacterIsAlive);
						var attacker_character_class = data.character_class_;
						// Only a class rate above 1.0 picks a target, and ties keep the earlier
						// one.
						float max_attack_rate = 1.0f;
						for (int i = 0; i < targets.Length; ++i) {
							var character = targets[i];
							var target_character_class = character.data.character_class_;
							float attack_rate = BattleScene.GetClassRate(attacker_character_class, target_character_class);
							if (max_attack_rate < attack_rate) {
								max_attack_rate = attack_rate;
								next_target_ = character;
							}
						}
						// Without a favourable class, the first living target is taken, then
						// replaced by any whose positive imaginary_damaged_hp is lower.
						if (next_target_ == null) {
							for (int i = 0; i < targets.Length; ++i) {
								var character = targets[i];
								if ((next_target_ == null) || ((character.imaginary_damaged_hp > 0) && (character.imaginary_damaged_hp < next_target_.imaginary_damaged_hp))) {
									next_target_ = character;
								}
							}
						}

						int threshold = 5;
						var random = BattleScene.instance.random;
						// A skill is chosen when usable and the random roll falls below 5.
						if (CanUseSkill() && (random.Range(0, 100) < threshold)) {
							dummy_action_name = "skill";
						}
					}
					ai_result = new AIResult(dummy_action_name, new object[]{});
				}
			}
			return ai_result;
		}

        public void OnCharacterButton_SetPlayerTarget() {
			var battle_scene = BattleScene.instance;
			if (battle_scene.auto_mode) {
				return;
			}
			if (is_alive) {
				// Tapping the current target clears it and tapping another enemy sets it;
				// auto_target follows whether a target was set.
				bool set_flag = (battle_scene.GetPlayerTargetCharacter() != this);
				battle_scene.SetPlayerTargetCharacter(set_flag ? this : null);
				battle_scene.auto_target = set_flag;
				battle_scene.PlaySe("select");
			}
		}
	}
} // namespace ellania.Battle
