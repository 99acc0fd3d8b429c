/*
 * Lets the player pick, within a time limit, which characters join the skill chain and in what
 * order. OnEnter shows the limit gauge and fade and wires each party window button to
 * SetCaltavanOrder. Each accepted pick reserves its cost on the guts gauge and refills the timer.
 * When time runs out or nobody left can afford a skill, StateEnd turns the picks into
 * scene.caltavan_order for PlayerTurnSkillState and sends SKILL, or, with no picks, restores the
 * screen and finishes. Auto mode makes a pick every 0.3 seconds.
 */
using System;
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Battle.State
{
	[ActionCategory("BattleMain")]
	public class PlayerTurnSkillSelectionState : FsmStateAction
	{
		//---------------------------------------------------------------------
		// Private Fields
		//---------------------------------------------------------------------
		private Action[] player_information_character_button_on_click_;
			
		/// <summary>
		/// One slot per character: -1 if not picked, otherwise the 0-based position in which it was
		/// picked.
		/// </summary>
		private int[] order_;
		/// <summary>
		/// Number of picks so far, which is also the position the next pick receives.
		/// </summary>
		private int order_count_;

		/// <summary>
		/// Sum of the skill costs of all picks. A pick is refused if it would push this past the
		/// party's guts.
		/// </summary>
		private int order_cost_;

		/// <summary>
		/// Time elapsed since entry or since the last pick, compared against state_time_, the limit
		/// taken from settings.
		/// </summary>
		private float state_timer_;
		private float state_time_;
		private float auto_interval_timer_;

		//---------------------------------------------------------------------
		// System Methods
		//---------------------------------------------------------------------
		public override void OnEnter()
		{
			BattleScene scene = BattleScene.instance;
			PlayerPartyInformationWindow information_window = scene.player_party_information_window;
			state_timer_ = 0.0f;
			state_time_  = scene.settings.skill_selection_time_limit_;
			
			// タイムリミットゲージ
			var time_limit_gauge = information_window.time_limit_gauge;
			time_limit_gauge.gameObject.SetActive(true);
			time_limit_gauge.max = state_time_;
			time_limit_gauge.now = time_limit_gauge.max;

			// スキル選択フェードを表示
			var skill_selection_fade = information_window.skill_selection_fade;
			skill_selection_fade.transform.position = new Vector3(0, 0, skill_selection_fade.transform.position.z);
			skill_selection_fade.gameObject.SetActive(true);
			skill_selection_fade.FadeAlphaTo(0.5f);
			information_window.skill_selection_message.SetActive(true);
			
			// 配列初期化
			order_ = new int[scene.player_party_information_window.characters.Length];
			for (int i=0; i<order_.Length; i++) {
				order_[i] = -1;
			}
			order_count_ = 0;
			order_cost_ = 0;
			auto_interval_timer_ = 0.0f;

			// ゲージ再生
			scene.PlaySe("battle_xeccessrush_ready");
			
			// ウィンドウのキャラクターボタンにコールバックを登録する
			SetPlayerInformationCharacterButton(scene);
		}

		public override void OnUpdate()
		{
			BattleScene scene = BattleScene.instance;
			// The tutorial can freeze the limit; auto mode still runs while it is frozen.
			if (!scene.tutorial_data.stop_skill_selection_timer_) {
				float delta_time = Time.deltaTime;
				if (scene.game_speed_boost && !scene.auto_mode) {
					// With speed boost on and auto mode off, unscaled time is used, so the limit
					// is measured independent of Time.timeScale.
					delta_time = Time.unscaledDeltaTime;
				}
				state_timer_ += delta_time;
				scene.player_party_information_window.time_limit_gauge.now = state_time_ - state_timer_;
			
				if (state_timer_ >= state_time_) {
					StateEnd(scene);
					return;
				}
			}

			// オートモード
			if (scene.auto_mode) {
				auto_interval_timer_ -= Time.deltaTime;
				if (auto_interval_timer_ <= 0.0f) {
					auto_interval_timer_ = 0.3f;
					UpdateAutoMode(scene);
				}
			}
		}

		public override void OnExit()
		{
			BattleScene scene = BattleScene.instance;
			// After a retire, all window cleanup below is skipped.
			if (scene.retired) {
				return;
			}

			// 順番を消す
			ResetOrderMark(scene);
			
			// キャラクターボタンからコールバックを解除し無効化する
			ResetPlayerInformationCharacterButton(scene);
			
			PlayerPartyInformationWindow information_window = scene.player_party_information_window;
			PlayerGutsGauge player_guts_gauge = information_window.guts_gauge;
			player_guts_gauge.reserve_cost = 0;
			scene.player_party_information_window.time_limit_gauge.gameObject.SetActive(false);
			information_window.skill_selection_fade.SetAlpha(0.0f);
			information_window.skill_selection_message.SetActive(false);
			information_window.skill_selection_count.gameObject.SetActive(false);
		}

		//---------------------------------------------------------------------
		// Private Methods
		//---------------------------------------------------------------------
		/// <summary>スキル選択から攻撃に移行する</summary>
		private void StateEnd(BattleScene scene) {
			if (order_count_ > 0) {
				DisableWindowButton(scene);

				// 前に詰める
				int[] caltavan_order = new int[order_count_];
				for (int i=0; i<order_.Length; i++) {
					if (order_[i] >= 0) {
						// Inverts the picks so that caltavan_order lists character indexes by
						// position, e.g. order_ {1, -1, 0} gives {2, 0}.
						caltavan_order[order_[i]] = i;
					}
				}
				scene.caltavan_order = caltavan_order;
				
				// 行動者数を設定する
				scene.player_party.caltavan_chain = order_count_;
				
				// xSuccess発動
				Fsm.Event("SKILL");
				scene.player_character_acted = true;
			} else {
				// xSuccessできないので、ゲージの選択状態を初期状態に戻す
				scene.player_party.ResetCaltavanChain();
				// With no picks, the background and first effect that PlayerTurnSkillStartState
				// switched are restored before finishing.
				scene.player_party_information_window.guts_gauge.ResetIconState();
				
				tk2dSprite background_sprite = scene.background_sprite;
				if (background_sprite != null) {
					background_sprite.gameObject.SetActive(true);
				}
				scene.caltavan_effects[0].SetActive(false);
				Finish();
			}
		}

		/// <summary>ウィンドウのキャラクターボタンにコールバックを登録する</summary>
		private void SetPlayerInformationCharacterButton(BattleScene scene) {
			Character[] characters = scene.player_party.characters;
			PlayerCharacterInformationWindow[] character_objects = scene.player_party_information_window.characters;
			player_information_character_button_on_click_ = new Action[characters.Length];
			for (int i=0; i<character_objects.Length; i++) {
				int index = i;
				PlayerCharacterInformationWindow character_object = character_objects[index];
				Character character = characters[index];
				player_information_character_button_on_click_[index] = () => {
					OnClickPlayerInformationCharacterButton(index);
				};
				character_object.ui_long_tap.on_click += player_information_character_button_on_click_[index];
				
				// 攻撃かスキルが選択可能かどうか
				bool skill_or_attack_able = character.CanAction() && !character.acted;
				character_object.SetButtonEnable(skill_or_attack_able);
				character_object.CheckCaltavanMaskVisible(skill_or_attack_able);
			}
		}

		/// <summary>ウィンドウのキャラクターボタンからコールバックを解除し無効化する</summary>
		private void ResetPlayerInformationCharacterButton(BattleScene scene) {
			PlayerCharacterInformationWindow[] character_objects = scene.player_party_information_window.characters;
			if (player_information_character_button_on_click_ != null) {
				for (int i=0; i<character_objects.Length; i++) {
					PlayerCharacterInformationWindow character_object = character_objects[i];
					character_object.SetButtonEnable(false);
					character_object.CheckCaltavanMaskVisible(false);
					character_object.ui_long_tap.on_click -= player_information_character_button_on_click_[i];
				}
				player_information_character_button_on_click_ = null;
			}
		}

		/// <summary>キャラクターボタンを押したとき</summary>
		private void OnClickPlayerInformationCharacterButton(int index) {
			SetCaltavanOrder(index);
		}

		/// <summary>xSuccess発動順セットする</summary>
		private void SetCaltavanOrder(int index) {
			BattleScene scene = BattleScene.instance;
			PlayerGutsGauge player_guts_gauge = scene.player_party_information_window.guts_gauge;
			// Read before this pick's cost is added. The check further down subtracts the updated
			// order_cost_, so it sees the guts left after all picks.
			int player_guts = scene.player_party.guts;
				
			Character[] characters = scene.player_party.characters;
			int skill_cost = characters[index].skill_cost;
			
			// 重複不可、行動可能、コストマイナスでない
			// 選択済みのコストと合わせてゲージを超えないこと
			if (order_[index] < 0 &&
			    characters[index].CanAction() &&
			    skill_cost >= 0 &&
			    order_cost_ + skill_cost <= scene.player_party.guts) {
				// 順番をセットする
				order_[index] = order_count_;
				
				// 順番を表示する
				PlayerCharacterInformationWindow character_object = scene.player_party_information_window.characters[index];
				character_object.SetOrder(order_[index]);
				character_object.SetButtonEnable(false);
				
				// 次に選択した順番を加算する
				order_count_ ++;

				// interval 用キャラクター数
				for (int i=0; i<characters.Length; i++) {
					// Characters not yet picked get caltavan_chain set to the new pick count.
					if (order_[i] < 0) {
						characters[i].caltavan_chain = order_count_;
					}
				}

				// 発動数を表示しておく
				if (order_count_ > 1) {
					SkillSelectionCount skill_selection_count = scene.player_party_information_window.skill_selection_count;
					skill_selection_count.gameObject.SetActive(true);
					skill_selection_count.Set(order_count_);
				}
				
				// 選択したぶんのゲージを消費する
				order_cost_ += skill_cost;
				player_guts_gauge.reserve_cost = order_cost_;
				
				// Each accepted pick restarts the time limit at full.
				state_timer_ = 0.0f;
				var time_limit_gauge = scene.player_party_information_window.time_limit_gauge;
				time_limit_gauge.now = time_limit_gauge.max;
				
				scene.PlaySe("battle_caltavanrush_number");
			}

			// まだ選択可能なキャラクターが残っているか
			bool is_last = true;
			for (int i=0; i<characters.Length; i++) {
				Character character = characters[i];
				// A character stays selectable only if CanUseSkill accepts the guts left after the
				// reserved costs, it has not acted and it is not yet picked.
				if (character.CanUseSkill(player_guts - order_cost_) &&
				    !character.acted &&
				    order_[i] < 0) {
					is_last = false;
				}
			}

			// これ以上選択できないので次のスキルフローへ移行する
			if (is_last) {
				StateEnd(scene);
			}
		}

		private void ResetOrderMark(BattleScene scene) {
			PlayerCharacterInformationWindow[] character_objects = scene.player_party_information_window.characters;
			for (int i=0; i<character_objects.Length; i++) {
				PlayerCharacterInformationWindow character_object = character_objects[i];
				character_object.SetOrder(-1);
			}
		}

		/// <summary>キャラクターのボタンを無効化する</summary>
		private void DisableWindowButton(BattleScene scene) {
			PlayerCharacterInformationWindow[] character_objects = scene.player_party_information_window.characters;
			foreach (PlayerCharacterInformationWindow character_object in character_objects) {
				character_object.SetButtonEnable(false);
			}
		}

		/// <summary>オートモードの更新</summary>
		private void UpdateAutoMode(BattleScene scene) {
			// Picks the first character by index that passes the same test as the end check in
			// SetCaltavanOrder.
			Party player_party = scene.player_party;
			Character[] characters = player_party.characters;

			int player_guts = player_party.guts;

			for (int i=0; i<characters.Length; i++) {
				Character character = characters[i];
				if (character.CanUseSkill(player_guts - order_cost_) &&
				    !character.acted &&
				    order_[i] < 0) {
					SetCaltavanOrder(i); 
					break;
				}
			}
		}
	}
}
