/*
 * Holds the turn while a battle piece action runs. Every character button in the party window is
 * disabled on entry, and each frame the state checks scene.is_battle_piece_running and finishes
 * once it turns false.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Battle.State
{
	[ActionCategory("BattleMain")]
	public class PlayerTurnBattlePieceState : FsmStateAction
	{
		//---------------------------------------------------------------------
		// System Methods
		//---------------------------------------------------------------------
		public override void OnEnter()
		{
			DisableWindowButton();
		}

		public override void OnUpdate()
		{
			BattleScene scene = BattleScene.instance;

			if (!scene.is_battle_piece_running) {
				Finish();
			}
		}

		//---------------------------------------------------------------------
		// Private Methods
		//---------------------------------------------------------------------
		/// <summary>キャラクターのボタンを無効化する</summary>
		private void DisableWindowButton() {
			PlayerCharacterInformationWindow[] character_objects = BattleScene.instance.player_party_information_window.characters;
			foreach (PlayerCharacterInformationWindow character_object in character_objects) {
				character_object.SetButtonEnable(false);
			}
		}
	}
}
