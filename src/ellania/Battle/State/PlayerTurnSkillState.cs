/*
 * Runs the chosen skill chain. OnEnter turns the picks in scene.caltavan_order into a character
 * list, dropping anyone who can no longer pay or has acted, and starts a SkillFlow with it. The
 * state finishes once the flow stops running. While active, a hidden button speeds the game up for
 * as long as it is held. OnExit ends the flow, records the best chain and resets the chain and
 * linked level. It also restores the effects, background and party window that were hidden for the
 * skill.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Battle.State
{
	[ActionCategory("BattleMain")]
	public class PlayerTurnSkillState : FsmStateAction
	{
		//---------------------------------------------------------------------
		// Private Fields
		//---------------------------------------------------------------------
		private SkillFlow skill_flow_;

		/// <summary>
		/// True only while this state itself has switched speed boost on, so releasing the button
		/// never cancels a boost that was already active.
		/// </summary>
		private bool state_boost_;

		//---------------------------------------------------------------------
		// System Methods
		//---------------------------------------------------------------------
		public override void OnEnter()
		{
			BattleScene scene = BattleScene.instance;
			if (scene.player_data.use_caltavan_rush_count_ < int.MaxValue) {
				scene.player_data.use_caltavan_rush_count_ ++;
			}
			scene.SetPlayerTargetCharacterButtonEvent(false);

			// パーティ情報ウィンドウを非表示にする
			scene.party_information_root.gameObject.SetActive(false);

			// ゲージアイコン
			PlayerGutsGauge player_guts_gauge = scene.player_party_information_window.guts_gauge;
			player_guts_gauge.ResetIconState();
			
			// 透明ブーストボタン
			var invisible_boost_button = scene.invisible_boost_button;
			invisible_boost_button.gameObject.SetActive(true);
			invisible_boost_button.OnDown += OnDownInvisibleBoostButton;
			invisible_boost_button.OnRelease += OnReleaseInvisibleBoostButton;

			// 発動順にキャラクター配列を作る
			// 前に詰める
			int[] caltavan_order = scene.caltavan_order;
			Party player_party = scene.player_party;
			// This local copy of guts is spent down to check each character in order; the party's
			// guts value is not changed here.
			int player_guts = player_party.guts;
			Character[] characters = player_party.characters;
			List<Character> temporary_sorted_characters = new List<Character>();
			for (int i=0; i<caltavan_order.Length; i++) {
				Character character = characters[caltavan_order[i]];
				
				// ゲージを消費しきれる
				// 行動済みでない
				if (character.CanUseSkill(player_guts) && !character.acted) {
					player_guts -= character.skill_cost;
					// caltavan_chain becomes the position in the kept list, so skipped characters
					// leave no gaps. With order {2, 0}, guts 100 and costs of 60 then 50,
					// character 2 gets 0. Character 0 is kept only if CanUseSkill accepts the 40
					// left.
					character.caltavan_chain = temporary_sorted_characters.Count;
					temporary_sorted_characters.Add(character);
				}
			}
			
			// 前段階でコストを払ったので配列で値を渡す
			Character[] sorted_characters = temporary_sorted_characters.ToArray();

			// xSuccess は使用順を保存する必要はないので null を代入して GC する
			scene.caltavan_order = null;

			// xsuccess 炎発動
			scene.caltavan_effects [0].SetActive (true);

			// xSuccess 開始
			skill_flow_ = new SkillFlow();
			skill_flow_.Start(scene, player_party, sorted_characters);
		}

		public override void OnUpdate()
		{
			if (!skill_flow_.is_running) {
				Finish();
			}
		}

		public override void OnExit()
		{
			skill_flow_.End();
			skill_flow_ = null;

			BattleScene scene = BattleScene.instance;
			
			// 画面エフェクトのチェンジ時に破棄されている可能性があるのでここで扱う
			if (scene.retired) {
				return;
			}

			// The best chain is recorded before ResetCaltavanChain clears it.
			if (scene.player_data.max_caltavan_chain_ < scene.player_party.caltavan_chain) {
				scene.player_data.max_caltavan_chain_ = scene.player_party.caltavan_chain;
			}
			scene.player_party.ResetCaltavanChain();
			scene.player_party.linked_level = 0;
			
			// 透明ブーストボタン
			var invisible_boost_button = scene.invisible_boost_button;
			invisible_boost_button.gameObject.SetActive(false);
			invisible_boost_button.OnDown -= OnDownInvisibleBoostButton;
			invisible_boost_button.OnRelease -= OnReleaseInvisibleBoostButton;
			ResetStateBoost(scene);
			
			// xSuccess の炎の剛陣
			foreach (GameObject caltavan_effect in scene.caltavan_effects) {
				caltavan_effect.SetActive(false);
			}
			
			// バトル背景を戻す
			tk2dSprite background_sprite = scene.background_sprite;
			if (background_sprite != null) {
				background_sprite.gameObject.SetActive(true);
			}
			scene.party_information_root.gameObject.SetActive(true);
			
			scene.SetPlayerTargetCharacterButtonEvent(true);
		}

		//---------------------------------------------------------------------
		// Private Methods
		//---------------------------------------------------------------------
		private void OnDownInvisibleBoostButton() {
			BattleScene scene = BattleScene.instance;
			// Does nothing if boost is already on, leaving state_boost_ false.
			if (!scene.game_speed_boost) {
				state_boost_ = true;
				scene.SetSpeedBoost(true);
			}
		}
		
		private void OnReleaseInvisibleBoostButton() {
			ResetStateBoost(BattleScene.instance);
		}
		
		private void ResetStateBoost(BattleScene scene) {
			if (state_boost_) {
				state_boost_ = false;
				scene.SetSpeedBoost(false);
			}
		}
	}
}
