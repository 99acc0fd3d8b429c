/*
 * A PlayMaker action that registers TournamentMain's Android back key handling on entry and
 * removes it on exit. It skips the removal when TournamentMain no longer exists.
 */
using UnityEngine;

namespace ellania.Tournament {
	[HutongGames.PlayMaker.ActionCategory("Tournament")]
	public class TournamentMainState : HutongGames.PlayMaker.FsmStateAction {
		public override void OnEnter() {
			Singleton<TournamentMain>.instance.registAndroidBackKeyEvent();
		}

		public override void OnExit() {
			if( Singleton<TournamentMain>.instance != null ) {
				Singleton<TournamentMain>.instance.unregistAndroidBackKeyEvent();
			}
		}
	}
}
