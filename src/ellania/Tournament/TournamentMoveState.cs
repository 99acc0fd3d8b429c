/*
 * A PlayMaker action that starts every move animation and the slide animation. It finishes once
 * the first move animation ends or that animation's object is inactive in the hierarchy; it does
 * not wait on the other animations.
 */
using UnityEngine;

namespace ellania.Tournament {
	[HutongGames.PlayMaker.ActionCategory("Tournament")]
	public class TournamentMoveState : HutongGames.PlayMaker.FsmStateAction {
		public override void OnEnter() {
			foreach(TranslationAnimation translation in Singleton<TournamentMain>.instance.move_object_list) {
				translation.play();
			}

			Singleton<TournamentMain>.instance.slide_object.play();
		}
		public override void OnUpdate() {
			if(Singleton<TournamentMain>.instance.move_object_list[0].isEnd() || !Singleton<TournamentMain>.instance.move_object_list[0].gameObject.activeInHierarchy) {
				Finish();
			}
		}
	}
}
