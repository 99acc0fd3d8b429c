/*
 * A PlayMaker connection action that fetches tournament details. On success it replaces the card
 * list in GameData and hands the whole response to TournamentMain.setDetail before finishing.
 */
using UnityEngine;
using ellania.State;

namespace ellania.Tournament {

	[HutongGames.PlayMaker.ActionCategory("Tournament")]
	public class TournamentDetailConnection : ConnectionLauncherDesableState {
		public override void OnEnter() {
			_request(TournamentDetailRequest.Create());
		}

		protected override void _requestSuccess(ServerWebResponse in_response) {
			TournamentDetailResponse response = in_response as TournamentDetailResponse;

			GameSystem.instance.game_data.card_list_ = response.card_list;

			Singleton<TournamentMain>.instance.setDetail(response);
			Finish();
		}
	}
}
