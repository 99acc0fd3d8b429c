/*
 * Runs the player's main command phase. OnEnter wires handlers for the character buttons, the
 * battle piece button, long taps on characters and the guts gauge's skill-start event. OnExit
 * removes them, so this input is only handled while the state is active. Taps make a character
 * attack, or open the buffer list or the battle piece confirmation; a skill start sends SKILL.
 * Each frame the state finishes on a forced turn end, a dead enemy party or a fully acted player
 * party. In auto mode it picks an action every half second.
 */
using System;
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Battle.State
{
	[ActionCategory("BattleMain")]
	public class PlayerTurnMainState : FsmStateAction
	{
		//---------------------------------------------------------------------
		// Private Fields
		//---------------------------------------------------------------------
		private Action[] player_information_character_button_on_click_;
		private Action[] character_on_long_tap_;

		/// <summary>
		/// Counts down in scaled time; starting at 0 lets auto mode act on the first update.
		/// </summary>
		private float auto_interval_timer_;

		//---------------------------------------------------------------------
		// System Methods
		//---------------------------------------------------------------------
		public override void OnEnter()
		{
			BattleScene scene = BattleScene.instance;
			auto_interval_timer_ = 0.0f;
			SetPlayerInformationCharacterButton(scene);
			SetBattlePieceButton(scene);
			SetCharacterLongTap(scene);
			scene.player_party_information_window.guts_gauge.on_skill_start += OnSkillStart;
			scene.player_party_information_window.guts_gauge.CheckIconActive();

			// プレイヤーターンのメニュー有効化
			if (!scene.player_character_acted) {
				scene.SetMenuEnabled(true);
			}

			// 強制的にターンを終了する場合は即終了状態に行く
			if (scene.force_turn_end) {
				// This is checked again each frame in OnUpdate, since force_turn_end can also be
				// set while the state runs.
				Finish();
			}
		}

		public override void OnUpdate()
		{
			BattleScene scene = BattleScene.instance;
			if (scene.force_turn_end) {
				Finish();
			} else {
				// プレイヤーターン終了状態
				if (!scene.enemy_party.IsAlive() || scene.player_party.Acted()) {
					Finish();
				
				// オートバトル
				} else if (scene.auto_mode) {
					auto_interval_timer_ -= Time.deltaTime;
					if (auto_interval_timer_ <= 0.0f) {
						auto_interval_timer_ = 0.5f;
						UpdateAutoMode(scene);
					}
				}
			}
		}

		public override void OnExit()
		{
			BattleScene scene = BattleScene.instance;
			
			scene.SetMenuEnabled(false);
			ResetPlayerInformationCharacterButton(scene);
			ResetBattlePieceButton(scene);
			ResetCharacterLongTap(scene);
			scene.player_party_information_window.guts_gauge.on_skill_start -= OnSkillStart;
		}
		
		//---------------------------------------------------------------------
		// Private Methods
		//---------------------------------------------------------------------
		/// <summary>ウィンドウのキャラクターボタンにコールバックを登録する</summary>
		private void SetPlayerInformationCharacterButton(BattleScene scene) {
			Character[] characters = scene.player_party.characters;
			PlayerCharacterInformationWindow[] character_objects = scene.player_party_information_window.characters;
			player_information_character_button_on_click_ = new Action[characters.Length];
			for (int i=0; i<character_objects.Length; i++) {
				// A fresh copy of i on each pass gives every lambda its own index. Capturing i
				// directly would leave all handlers with the value the loop ended on.
				int index = i;
				PlayerCharacterInformationWindow character_object = character_objects[index];
				Character character = characters[index];
				player_information_character_button_on_click_[index] = () => {
					OnClickPlayerInformationCharacterButton(index);
				};
				character_object.ui_long_tap.on_click += player_information_character_button_on_click_[index];
				
				// 行動可能であるならばボタンを有効化する
				if (character.CanAction() && !character.acted) {
					character_object.SetButtonEnable(true);
				}
			}
		}

		/// <summary>ウィンドウのキャラクターボタンからコールバックを解除し無効化する</summary>
		private void ResetPlayerInformationCharacterButton(BattleScene scene) {
			PlayerCharacterInformationWindow[] character_objects = scene.player_party_information_window.characters;
			// The array is cleared after use, so this null check makes a second reset do nothing.
			if (player_information_character_button_on_click_ != null) {
				for (int i=0; i<character_objects.Length; i++) {
					PlayerCharacterInformationWindow character_object = character_objects[i];
					character_object.SetButtonEnable(false);
					character_object.ui_long_tap.on_click -= player_information_character_button_on_click_[i];
				}
				player_information_character_button_on_click_ = null;
			}
		}

		private void OnClickPlayerInformationCharacterButton(int index) {
			BattleScene scene = BattleScene.instance;
			// Manual taps are ignored while auto mode drives the attacks.
			if (scene.auto_mode) {
				return;
			}

			StartCharacterAttack(scene, index);
		}

		/// <summary>キャラクターのロングタップにコールバックを登録する</summary>
		private void SetCharacterLongTap(BattleScene scene) {
			Character[] characters = scene.player_party.characters;
			character_on_long_tap_ = new Action[characters.Length];
			for (int i=0; i<characters.Length; i++) {
				int index = i;
				Character character = characters[index];
				character_on_long_tap_[index] = () => {
					OnCharacterLongTap(index);
				};
				// Only valid characters get the long-tap handler, and the reset uses the same test
				// to choose which handlers to remove.
				if (character.is_valid) {
					character.ui_long_tap.on_long_tap += character_on_long_tap_[index];
				}
			}
		}

		/// <summary>キャラクターのロングタップからコールバックを解除する</summary>
		private void ResetCharacterLongTap(BattleScene scene) {
			if (character_on_long_tap_ != null) {
				Character[] characters = scene.player_party.characters;
				for (int i=0; i<characters.Length; i++) {
					Character character = characters[i];
					if (character.is_valid) {
						character.ui_long_tap.on_long_tap -= character_on_long_tap_[i];
					}
				}
				character_on_long_tap_ = null;
			}
		}

		private void OnCharacterLongTap(int index) {
			BattleScene scene = BattleScene.instance;
			// Long taps do nothing in auto mode or once a player character has acted this turn.
			if (scene.auto_mode ||
			    scene.player_character_acted) {
				return;
			}

			Character character = scene.player_party.characters[index];
			if (character.is_valid) {
				// Before moving to BUFFER_LIST, the tap is kept from also counting as a click, and
				// the gauge icons are switched off.
				character.ui_long_tap.DisableClick();
				scene.player_party_information_window.guts_gauge.SetIconActive(false);
				scene.character_buffer_list.Set(character);
				Fsm.Event("BUFFER_LIST");
				scene.PlaySe("select");
			}
		}

		private void SetBattlePieceButton(BattleScene scene)
		{
			scene.player_party_information_window.on_click_battle_piece_ += OnClickBattlePieceButton;
			scene.player_party_information_window.SetBattlePieceButtonActive(scene.can_use_battle_piece);
		}

		private void ResetBattlePieceButton(BattleScene scene)
		{
			scene.player_party_information_window.SetBattlePieceButtonActive(false);
			scene.player_party_information_window.on_click_battle_piece_ -= OnClickBattlePieceButton;
		}

		private void OnClickBattlePieceButton(int index)
		{
			BattleScene scene = BattleScene.instance;
			scene.player_party_information_window.guts_gauge.SetIconActive(false);
			// The index is saved on the scene before the event because
			// PlayerTurnBattlePieceConfirmationState reads it on entry.
			scene.select_battle_piece_index = index;
			Fsm.Event("BATTLE_PIECE");
			scene.PlaySe("select");
		}

		/// <summary>特定のキャラクターに攻撃開始する</summary>
		private void StartCharacterAttack(BattleScene scene, int index) {
			PlayerCharacterInformationWindow[] character_objects = scene.player_party_information_window.characters;
			character_objects[index].SetButtonEnable(false);
			scene.PlaySe("select");

			Character character = scene.player_party.characters[index];
			// Targets are tried in order: the character's buffer target, then the player's chosen
			// target, then the next target in the opposing party. If all three are null, the
			// button stays disabled but the character is not marked acted.
			var target_character = character.GetBufferTargetCharacter();
			if (target_character == null) {
				target_character = scene.GetPlayerTargetCharacter();
			}
			if (target_character == null) {
				target_character = scene.GetNextTargetCharacter(character.party.opponent_party);
			}
			if (target_character != null) {
				character.acted = true;
				scene.player_party_information_window.guts_gauge.CheckIconActive();
				character.Action("attack", target_character);
				// Setting player_character_acted blocks further long taps for the rest of the
				// turn.
				scene.player_character_acted = true;
			}
		}

		/// <summary>スキル発動</summary>
		private void OnSkillStart() {
			Fsm.Event("SKILL");
		}

		/// <summary>オートモードの行動更新</summary>
		private void UpdateAutoMode(BattleScene scene) {
			// Chooses between a skill and an attack. The cost sum covers every character that can
			// act and has a skill_cost of 0 or more. With costs 30 and 40, 50 guts and a max of
			// 100, the sum of 70 exceeds 50, so the first character that can act and has not acted
			// attacks instead. At a full gauge the skill starts whatever the sum.
			Party player_party = scene.player_party;
			Character[] characters = player_party.characters;

			int skill_cost = 0;
			bool can_caltavan = false;
			for (int i=0; i<characters.Length; i++) {
				Character character = characters[i];

				// スキルゲージの消費量
				// スキルクールタイムが 0 以上であること
				if (character.CanAction() &&
				    character.skill_cost >= 0) {
					skill_cost += character.skill_cost;
					can_caltavan = true;
				}
			}

			bool starts_skill = false;
			if (can_caltavan) {
				starts_skill = (player_party.guts >= player_party.max_guts ||	// ビックバン突入
				                skill_cost <= player_party.guts);				// ゲージが足りる
			}

			// スキル
			if (starts_skill) {
				OnSkillStart();

			// 攻撃
			} else {
				for (int i=0; i<characters.Length; i++) {
					Character character = characters[i];

					if (character.CanAction() &&
					    !character.acted) {
						StartCharacterAttack(scene, i);
						break;
					}
				}
			}
		}
	}
}
