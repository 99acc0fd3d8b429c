/*
 * Opens each player turn. It clears the forced turn end, runs a garbage collection, counts the
 * turn, runs start-of-turn processing for both parties and re-enables targeting and skill-window
 * long taps. It plays the turn-change sound only if some player character can act. A battle piece
 * readied in an earlier turn is then fired automatically, sending BATTLE_PIECE; otherwise the
 * state finishes.
 */
using System;
using UnityEngine;
using HutongGames.PlayMaker;
using ellania.Tutorial;

namespace ellania.Battle.State
{
	[ActionCategory("BattleMain")]
	public class PlayerTurnStartState : FsmStateAction
	{
		//---------------------------------------------------------------------
		// System Methods
		//---------------------------------------------------------------------
		public override void OnEnter()
		{
			BattleScene scene = BattleScene.instance;
			scene.force_turn_end = false;

			// ガベージコレクト
			// 毎ターン実行することでヒッチをある程度抑制させる
			System.GC.Collect();
			
			if (scene.player_data.turn_ < int.MaxValue) {
				scene.player_data.turn_ ++;
			}
			
			// ターンスタート時
			scene.player_party.OnStartOfTurn(true);
			scene.enemy_party.OnStartOfTurn(false);
			scene.SetPlayerTargetCursorVisible(true);
			scene.SetPlayerTargetCharacterButtonEvent(true);
			scene.SetSkillWindowLongTapEvent(true);
			scene.player_character_acted = false;
			scene.battle_piece_used = false;

			scene.CheckBossWaveBattlePiece();

			// 行動可能なキャラクターがいる
			bool exists = false;
			foreach (Character character in scene.player_party.characters) {
				if (character.CanAction()) {
					exists = true;
					break;
				}
			}
			// プレイヤーターン開始のサウンドを再生する
			if (exists) {
				scene.PlaySe("battle_turnchange");
			}

			// 自分ターンチュートリアルチェック
			TutorialController.checkTiming(TutorialTiming.BattleTurnStart);

			// バトルピース個別の発動チェック
			BattlePieceData active_battle_piece = null;
			Party party = scene.player_party;
			// A ready index of -1 means nothing is readied. PASSIVE pieces are never started here,
			// and if starting fails the state just finishes.
			if (party.ready_battle_piece_index >= 0) {
				active_battle_piece = party.data.battle_piece_data_ [party.ready_battle_piece_index];
			}
			bool started = false;
			if (active_battle_piece != null && active_battle_piece.usage_ != BattlePieceData.Usage.PASSIVE) {
				started = scene.StartBattlePieceActionAutoTarget (scene.player_party, active_battle_piece);
			}
			if (started) {
				Fsm.Event ("BATTLE_PIECE");
			} else {
				Finish();
			}
		}
	}
}
