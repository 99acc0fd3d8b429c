/*
 * A PlayMaker action that shows the tournament details window and finishes once that window
 * closes. OnEnter clears the text, opens the window and hooks the Android back key. OnUpdate fills
 * in the tournament data after the window reports it is open, then waits for it to close. The back
 * key and the window's close callback share one cleanup path.
 */
using UnityEngine;

namespace ellania.Tournament {
	[HutongGames.PlayMaker.ActionCategory("Tournament")]
	public class DescriptionWindowState : HutongGames.PlayMaker.FsmStateAction {
	
		private bool set_message_flag_;

		public override void OnEnter() {
			Singleton<TournamentMain>.instance.tournament_info_window.message.text = string.Empty;
			Singleton<TournamentMain>.instance.tournament_info_window.Open(closeCallback);

			Singleton<TournamentMain>.instance.android_back_key.back += _androidBackButton;

			set_message_flag_ = false;
		}

		public override void OnUpdate(){
			// The flag makes the text get set only once per entry, and only after the open has
			// finished.
			if( set_message_flag_ == false && Singleton<TournamentMain>.instance.tournament_info_window.isOpened() ) {
				Singleton<TournamentMain>.instance.tournament_info_window.setTournamentData(Singleton<TournamentMain>.instance.tournament_detail);
				set_message_flag_ = true;
			}

			if(Singleton<TournamentMain>.instance.tournament_info_window.isClosed()) {
				Finish();
			}
		}
		public override void OnExit() {
			Singleton<TournamentMain>.instance.android_back_key.back -= _androidBackButton;
		}

		private void closeCallback() {
			Singleton<TournamentMain>.instance.tournament_info_window.message.text = string.Empty;
			Singleton<TournamentMain>.instance.playSe("cancel");

			Singleton<TournamentMain>.instance.android_back_key.back -= _androidBackButton;
		}

		private void _androidBackButton() {
			Singleton<TournamentMain>.instance.tournament_info_window.Close();
			closeCallback();
		}
	}
}
