/*
 * Plays a jingle and shows the star effect and the great-success display, then finishes after
 * timer_ plus 0.3 s, which is 2.0 s in total. OnExit leaves both objects active.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Training {
	[ActionCategory("Party")]
	public class GreatSuccessState : FsmStateAction {
		private float timer_counter_ = 0;
		private float timer_ = 1.7f;
		
		public override void OnEnter() {
			Singleton<TrainingProductionMain>.instance.playSe("jingle_nurture_l");
			Singleton<TrainingProductionMain>.instance.effect_star.SetActive(true);
			Singleton<TrainingProductionMain>.instance.great_success.SetActive(true);
		}
		
		public override void OnUpdate() {
			timer_counter_ += Time.deltaTime;
			if (timer_counter_ >= (timer_ + 0.3f)) {
				timer_counter_ = 0;
				Finish();
			}
		}

		public override void OnExit() {
		}
	}
}
