/*
 * Opens the confirmation window for the battle piece tapped in PlayerTurnMainState, whose index
 * arrives through scene.select_battle_piece_index, and acts on the answer. Yes starts the piece
 * and sends BATTLE_PIECE. Set-release clears the ready slot. Any other answer cancels. Set-release
 * and cancel both finish the state.
 */
using System;
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Battle.State
{
	[ActionCategory("BattleMain")]
	public class PlayerTurnBattlePieceConfirmationState : FsmStateAction {
		//---------------------------------------------------------------------
		public PlayerTurnBattlePieceConfirmationState() {
		}

		//---------------------------------------------------------------------
		// System Methods
		//---------------------------------------------------------------------
		public override void OnEnter()
		{
			BattleScene scene = BattleScene.instance;
			int index = scene.select_battle_piece_index;

			BattlePieceData data = scene.player_party.data.battle_piece_data_[index];
			// The window is told whether this piece is the one already readied for the party.
			bool is_ready = (index == scene.player_party.ready_battle_piece_index);
			scene.battle_piece_window.Open(data, is_ready, new Action<int>(BattlePieceWindowCallback));
		}

		/// <summary>バトルピース確認ウィンドウのコールバック</summary>
		private void BattlePieceWindowCallback(int response) {
			BattleScene scene = BattleScene.instance;
			int index = scene.select_battle_piece_index;

			BattlePieceObject battle_piece_object = scene.player_party_information_window.battle_piece_objects[index];

			// 「はい」
			if (response == 1) {
				bool started = scene.StartBattlePieceActionAutoTarget(scene.player_party, scene.player_party.data.battle_piece_data_[index]);
				if (started) {
					battle_piece_object.StartUseCoroutine();
					// -1 marks that no piece is readied, so PlayerTurnStartState will not fire one
					// at the next turn start.
					scene.player_party.ready_battle_piece_index = -1;
					scene.battle_piece_used = true;
					// The usage count stops at int.MaxValue instead of overflowing.
					if (scene.player_data.use_battle_piece_count_ < int.MaxValue) {
						scene.player_data.use_battle_piece_count_ ++;
					}
					scene.PlaySe("select");

					// バトルピース使用状態へ
					Fsm.Event("BATTLE_PIECE");
				} else {
					// If the action cannot start, no piece state is changed here and the state
					// just finishes.
					Debug.LogError("PlayerTurnBattlePieceConfirmationState.BattlePieceWindowCallback() Error: Can't start action script.");
					Finish();
				}
				
			// 「セット解除」
			} else if (response == 2) {
				scene.player_party.ready_battle_piece_index = -1;
				battle_piece_object.StartUseCoroutine();
				scene.PlaySe("select");
				Finish();
				
			// 「いいえ」
			} else {
				scene.PlaySe("cancel");
				Finish();
			}
		}
	}
}
