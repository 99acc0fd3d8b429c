/*
 * A PlayMaker connection action that asks the server to start a tournament battle for the current
 * tournament id and round. On success it stores the battle id and info in GameData, clears the
 * ordinary battle info and sets the tournament battle flag. It then switches to the
 * TournamentMatching scene with the tournament detail and finishes.
 */
using UnityEngine;
using ellania.State;

namespace ellania.Tournament {

	[HutongGames.PlayMaker.ActionCategory("Tournament")]
	public class TournamentBattleConnection : ConnectionLauncherDesableState {
		public override void OnEnter() {
			_request(TournamentBattleRequest.Create(Singleton<TournamentMain>.instance.tournament_detail.tournament_info.tournament_id
													, Singleton<TournamentMain>.instance.tournament_detail.tournament_info.round_no));
		}

		protected override void _requestSuccess(ServerWebResponse in_response) {
			TournamentBattleResponse response = in_response as TournamentBattleResponse;

			GameData game_data = GameSystem.instance.game_data;

			game_data.battle_infomation_ = null;
			game_data.tournament_battle_id_ = response.tournament_battle_id;
			game_data.tournament_battle_infomation_ = response.tournament_battle_infomation;
			game_data.tournament_battle_flag_ = true;

			GameSystem.scene_manager.setScene("TournamentMatching", Singleton<TournamentMain>.instance.tournament_detail);
			Finish();

		}


	}
}
