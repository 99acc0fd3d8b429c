/*
 * A PlayMaker connection action that asks the server for an unfinished tournament battle. On
 * success it writes the same GameData fields as TournamentBattleConnection: the battle id, the
 * battle info, the tournament flag and the cleared ordinary battle info. It then switches to the
 * TournamentMatching scene with the tournament detail.
 */
using UnityEngine;
using ellania.State;

namespace ellania.Tournament {

	[HutongGames.PlayMaker.ActionCategory("Tournament")]
	public class TournamentUnfinishedBattleConnection : ConnectionLauncherDesableState {
		public override void OnEnter() {
			_request(TournamentUnfinishedBattleRequest.Create());
		}

		protected override void _requestSuccess(ServerWebResponse in_response) {
			TournamentUnfinishedBattleResponse response = in_response as TournamentUnfinishedBattleResponse;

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
