/*
 * Acts as the matching screen's waiting state. It turns the cover collider off on entry and
 * finishes when wait_time_ seconds of frame time have passed or the Android back key fires.
 */
using UnityEngine;


namespace ellania.Tournament.Matching
{
	[HutongGames.PlayMaker.ActionCategory("Tournament.Matching")]
	public class TournamentMatchingMainState : HutongGames.PlayMaker.FsmStateAction
	{
		public float wait_time_;
		
		private float time_;
		
		public override void OnEnter ()
		{
			// Reset on every entry, so a re-entered state waits the full wait_time_ again.
			time_ = 0;
			var main = Singleton<MatchingMain>.instance;
			main.cover_collider.SetActive(false);
			main.android_back_key.back += _pushAndroidBack;
		}
		
		public override void OnUpdate ()
		{
			this.time_ += Time.deltaTime;
			
			if (time_ >= wait_time_) {
				Finish();
			}
		}
		
		public override void OnExit ()
		{
			var main = Singleton<MatchingMain>.instance;
			main.cover_collider.SetActive(true);
			// Unsubscribes here so a later back press does not call Finish on a state that is no
			// longer active.
			main.android_back_key.back -= _pushAndroidBack;
		}

		private void _pushAndroidBack()
		{
			Finish();
			Singleton<MatchingMain>.instance.playSe("select");
		}
		
	}
}
