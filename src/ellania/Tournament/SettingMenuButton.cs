/*
 * A menu button that plays the select sound and opens its configured scene. It passes a
 * SettingData filled with the current tournament detail, party data and party cost limit from
 * TournamentMain.
 */
using UnityEngine;
using ellania.Tournament.Setting;

namespace ellania.Tournament {
	public class SettingMenuButton : MenuButtonBase {

		[SerializeField]
		private string scene_name_;

		protected override void push() {
			Singleton<TournamentMain>.instance.playSe("select");

			SettingData data = new SettingData();
			data.tournament_detail_ = Singleton<TournamentMain>.instance.tournament_detail;
			data.tournament_party_data_ = Singleton<TournamentMain>.instance.tournament_party_data;
			data.cost_max_ = Singleton<TournamentMain>.instance.party_cost_max;
			Singleton<TournamentMain>.instance.setNextScene(scene_name_, data);
		}
	}
}
