/*
 * A PlayMaker connection action that sends an entry request with the tournament id and the current
 * is_entry value. On success it sets is_entry to 1 locally and rebuilds the menu buttons before
 * finishing.
 */
using UnityEngine;
using ellania.State;

namespace ellania.Tournament {

	[HutongGames.PlayMaker.ActionCategory("Tournament")]
	public class TournamentEntryConnection : ConnectionLauncherDesableState {
		public override void OnEnter() {
			_request(TournamentEntryRequest.Create(Singleton<TournamentMain>.instance.tournament_detail.tournament_info.tournament_id
													, Singleton<TournamentMain>.instance.tournament_detail.is_entry));
		}

		protected override void _requestSuccess(ServerWebResponse in_response) {
			Singleton<TournamentMain>.instance.tournament_detail.is_entry = 1;
			Singleton<TournamentMain>.instance.menu_button_group.setup();
			Finish();
		}
	}
}
