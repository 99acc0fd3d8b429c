/*
 * Closes the player's turn in two phases. On entry, every living character is marked acted, the
 * turn's damage is folded into the best-turn record, heal-wait objects are released and guts
 * recovery objects are spawned. The state then waits each frame until none of these are active. On
 * exit it records the best hit count and runs end-of-turn processing for both parties, unless the
 * player has retired.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Battle.State
{
	/// <summary>プレイヤーターン終了</summary>
	[ActionCategory("BattleMain")]
	public class PlayerTurnEndState : FsmStateAction
	{
		//---------------------------------------------------------------------
		// System Methods
		//---------------------------------------------------------------------
		public override void OnEnter()
		{
			BattleScene scene = BattleScene.instance;

			foreach (Character character in scene.player_party.characters) {
				if (character.is_alive) {
					character.acted = true;
				}
			}

			PlayerData player_data = scene.player_data;
			var total_damage = scene.player_party.turn_total_damage;
			// Keeps the highest turn_total_damage seen; QuestResultConnection sends this value as
			// the quest score.
			if (player_data.max_turn_total_damage_ < total_damage) {
				player_data.max_turn_total_damage_ = total_damage;
			}
			scene.SetPlayerTargetCursorVisible(false);
			scene.player_party_information_window.guts_gauge.CheckIconActive();

			scene.ReleaseJyaraJyaraObjectFromWaitHealOnly();
			scene.SpawnGutsRecoverObject(scene.player_party);
		}

		public override void OnUpdate()
		{
			BattleScene scene = BattleScene.instance;
			if (scene.active_jyara_count <= 0 &&
			    !scene.GutsRecoverObjectIsActive()) {
				Finish();
			}
		}

		public override void OnExit()
		{
			BattleScene scene = BattleScene.instance;
			if (scene.retired) {
				return;
			}

			scene.SetPlayerTargetCharacterButtonEvent(false);
			scene.SetSkillWindowLongTapEvent(false);

			if (scene.player_data.max_hit_ < scene.player_party.hit_count) {
				scene.player_data.max_hit_ = scene.player_party.hit_count;
			}

			scene.player_party.OnEndOfTurn(true);
			scene.enemy_party.OnEndOfTurn(false);
		}
	}
}
